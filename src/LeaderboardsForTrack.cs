/*
 * Holds one track's top-player list and the list of players around the local player. A null
 * surroundings list means the player has no saved record on that track.
 */
using System.Collections.Generic;

public class LeaderboardsForTrack
{
    public string Track { get; set; }

    public List<BestScoreOnTrackWithRankPosition> BestTimeOnTrackTopPlayers { get; set; }
    
    public List<BestScoreOnTrackWithRankPosition> BestTimeOnTrackPlayerSourandings { get; set; }
    
    public bool WasPlayerRecordSavedOnTrack()
    {
        return BestTimeOnTrackPlayerSourandings != null;
    }
}
