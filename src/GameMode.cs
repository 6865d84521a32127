public enum GameMode
{
    RankingRace,
    FreePlay
}
