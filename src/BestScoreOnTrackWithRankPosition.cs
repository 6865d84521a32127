/// <summary>
/// One leaderboard entry holding a player's nick, id string, best time and rank position. The
/// copying constructor takes every field from another entry except Ranking, which it sets to the
/// given value.
/// </summary>
public class BestScoreOnTrackWithRankPosition
{
    public BestScoreOnTrackWithRankPosition()
    {
        
    }

    public BestScoreOnTrackWithRankPosition(BestScoreOnTrackWithRankPosition simpleScore, int ranking)
    {
        Id = simpleScore.Id;
        Nick = simpleScore.Nick;
        UniqueGuid = simpleScore.UniqueGuid;
        BestTime = simpleScore.BestTime;

        Ranking = ranking;
    }

    public int Id { get; set; }
    public int Ranking { get; set; }
    public string Nick { get; set; }
    public string BestTime { get; set; }
    public string UniqueGuid { get; set; }
}
