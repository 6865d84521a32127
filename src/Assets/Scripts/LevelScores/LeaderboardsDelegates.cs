using System.Collections.Generic;

namespace Assets.Scripts.LevelScores
{
    public delegate void OnRankingRacesScoresSavedDelegate();

    public delegate void OnAccountDeletedDelegate(bool success);

    public delegate void OnGetLeaderboardsFinnishedDelegate(List<LeaderboardsForTrack> leaderboardsForTracks);
}
