/*
 * Runs the leaderboard window. On Start it uploads the player's best times; the save event then
 * starts a leaderboard fetch, and the fetch result shows either a connection message or the
 * current track's rankings. Each step is started by an event from RankingRaceDatabase rather than
 * by waiting. Three panels are switched so that one of three layouts is visible, chosen from the
 * player's rank on the track. The window also starts account deletion and passes the bool result
 * to DeleteAccountInProgressController.
 */
using System.Linq;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class LeaderboardsWindowController : MonoBehaviour
{
    /// <summary>
    /// TopRanks, PlayerSourandings and TopRanksAlone make up the three layouts. Each Display helper
    /// below sets all three panels every time.
    /// </summary>
    [SerializeField]
    private GameObject TopRanks;

    [SerializeField]
    private GameObject PlayerSourandings;

    [SerializeField]
    private GameObject TopRanksAlone;


    /// <summary>
    /// Fills the TopRanks panel. Its row count also decides whether the player is shown inside the
    /// top list.
    /// </summary>
    public RankingListController TopPlayersRankiListControllerController;
    public RankingListController PlayerSourandingsRankingListController;

    public RankingListController TopPlayersRankingListAloneController;
    

    public DeleteAccountInProgressController DeleteAccountInProgressController;

    public PlayerRanksDisplayController PlayerRanksDisplayController;

    [SerializeField]
    private GameObject Loading;

    [SerializeField]
    private GameObject ConnectionProblemMessage;

    public RankingRaceDatabase RankingRaceDatabase;

    /// <summary>
    /// Writes fixed sample data to PlayerInfoPrefs: current track Track01, a nick, and best-race
    /// entries for tracks "1" and "2".
    /// </summary>
    static void TempInitPrefs()
    {
        PlayerInfoPrefs.CurrentTrack = TrackInfo.TrackType.Track01.ToString();

        PlayerInfoPrefs.Nick = "TestPlayer";

        var bestInfo1 = new BestRaceInfo()
        {
            Track = "1",
            BestTime = "00:01:00",
            CarType = "Garardo"
        };

        var bestInfo2 = new BestRaceInfo()
        {
            Track = "2",
            BestTime = "00:01:00",
            CarType = "Garardo"
        };

        PlayerInfoPrefs.SetBestRaceInfo(bestInfo1);
        PlayerInfoPrefs.SetBestRaceInfo(bestInfo2);
    }

    // Use this for initialization
    void Start()
    {
        RankingRaceDatabase.OnScoreSaved += RankingRaceDatabase_OnScoreSaved;
        RankingRaceDatabase.OnGetLeaderboardsFinnished += RankingRaceDatabaseOnGetLeaderboardsFinnished;
       SaveBestTimeOnTracks();
    }

    public void SaveBestTimeOnTracks()
    {
        // Sets the view back to loading, because this method is public and every call starts the
        // whole save, fetch and display chain again.
        ConnectionProblemMessage.SetActive(false);
        Loading.SetActive(true);
        
        var saveBestTimeOnTracksRequest = new SaveBestTimeOnTracksRequest()
        {
            Nick = PlayerInfoPrefs.Nick,
            BestTimeOnTracks = PlayerInfoPrefs.GetBestTimeOnTracks(),
            GameName = PlayerInfoPrefs.GameName,
            UniqueGuid = PlayerInfoPrefs.UniqueGuid
        };

        RankingRaceDatabase.SaveBestTimeOnTracks(saveBestTimeOnTracksRequest);

        
    }

    /// <summary>
    /// The fetch starts only after the upload request finishes, so the ranking is read after the
    /// new times were sent.
    /// </summary>
    private void RankingRaceDatabase_OnScoreSaved()
    {
        RankingRaceDatabase.GetLeaderboards();
    }

    private void RankingRaceDatabaseOnGetLeaderboardsFinnished(List<LeaderboardsForTrack> leaderboardsForTracks)
    {
        // A null list is the repository's failure signal.
        if (leaderboardsForTracks != null)
        {
            // First throws if no entry matches PlayerInfoPrefs.CurrentTrack, so the response must
            // include the current track.
            var leaderboardsForCurrentTrack =
                leaderboardsForTracks.First(leaderboardsForTrac => leaderboardsForTrac.Track == PlayerInfoPrefs.CurrentTrack);

            var playerRankPositions = GetPlayerRankPositions(leaderboardsForTracks);
            PlayerRanksDisplayController.UpdatePlayerRanksInfo(playerRankPositions);

            DisplayLeaderboardForTrack(leaderboardsForCurrentTrack);

            Loading.SetActive(false);
        }
        else
        {
            Loading.SetActive(false);
            ConnectionProblemMessage.SetActive(true);
        }

    }

    /// <summary>
    /// Maps each track name to the player's own entry, using only tracks that have a surroundings
    /// list. Dictionary.Add throws on a repeated track name, and First throws if the player's id is
    /// missing from a surroundings list.
    /// </summary>
    private static Dictionary<string, BestScoreOnTrackWithRankPosition> GetPlayerRankPositions(List<LeaderboardsForTrack> leaderboardsForTracks)
    {
        
        var allSourandings = leaderboardsForTracks.FindAll(x => x.BestTimeOnTrackPlayerSourandings != null);
        var playerPositionsDict = new Dictionary<string, BestScoreOnTrackWithRankPosition>();
        foreach (var sourandings in allSourandings)
        {
            var trackKey = sourandings.Track;
            var playerRecord = sourandings.BestTimeOnTrackPlayerSourandings.First(
                x => x.UniqueGuid == PlayerInfoPrefs.UniqueGuid);

            playerPositionsDict.Add(trackKey, playerRecord);
        }

        return playerPositionsDict;
    }

    public void DeleteAccountClicked()
    {
        DeleteAccountInProgressController.ShowDeleteAccountInProgressWindow();

        var request = new DeleteAccountRequest()
        {
            GameName = PlayerInfoPrefs.GameName,
            UniqueGuid = PlayerInfoPrefs.UniqueGuid
        };

        // The handler is added on every click, so after two clicks one result calls
        // RankingRaceDatabase_OnAccountDeleted twice.
        RankingRaceDatabase.OnAccountDeleted += RankingRaceDatabase_OnAccountDeleted;
        RankingRaceDatabase.DeleteAccount(request);
    }

    public void RankingRaceDatabase_OnAccountDeleted(bool success)
    {
        if (success)
        {
            DeleteAccountInProgressController.ShowDeleteSuccessfulMessage();
        }
        else
        {
            DeleteAccountInProgressController.ShowDeleteUnsuccessfulMessage();
        }
    }

    public void DisplayLeaderboardForTrack(LeaderboardsForTrack leaderboardsForTrack)
    {
        // Chooses the layout. With 10 rows in the top list, a player ranked 7 is shown only in
        // TopRanksAlone because the top list already contains them. A player ranked 15 gets the
        // top list plus their surroundings. A player with no record gets the top list alone.
        if (leaderboardsForTrack.WasPlayerRecordSavedOnTrack())
        {
            var currentPlayerRank = leaderboardsForTrack.BestTimeOnTrackPlayerSourandings.First(player => player.UniqueGuid == PlayerInfoPrefs.UniqueGuid).Ranking;
            if (currentPlayerRank <= TopPlayersRankiListControllerController.GetRowsCount())
            {
                DisplayPlayerInTopPlayersLeaderboardsAlone();
                TopPlayersRankingListAloneController.UpdatePlayerRecords(leaderboardsForTrack.BestTimeOnTrackTopPlayers);
            }
            else
            {
                DisplayTopAndSourandingsPlayerRankingLists();
                PlayerSourandingsRankingListController.UpdatePlayerRecords(leaderboardsForTrack.BestTimeOnTrackPlayerSourandings);
                TopPlayersRankiListControllerController.UpdatePlayerRecords(leaderboardsForTrack.BestTimeOnTrackTopPlayers);
            }

        }
        else
        {
            DisplayTopPlayersLeaderbordWithoutSourandingsLeaderboard();
            TopPlayersRankiListControllerController.UpdatePlayerRecords(leaderboardsForTrack.BestTimeOnTrackTopPlayers);
        }
    }

    private void DisplayPlayerInTopPlayersLeaderboardsAlone()
    {
        TopRanksAlone.SetActive(true);
        TopRanks.SetActive(false);
        PlayerSourandings.SetActive(false);
    }   

    private void DisplayTopAndSourandingsPlayerRankingLists()
    {
        TopRanks.SetActive(true);
        PlayerSourandings.SetActive(true);
        TopRanksAlone.SetActive(false);
    }

    private void DisplayTopPlayersLeaderbordWithoutSourandingsLeaderboard()
    {
        TopRanks.SetActive(true);
        PlayerSourandings.SetActive(false);
        TopRanksAlone.SetActive(false);
    }

    /// <summary>
    /// Shows the current track again from the stored lists without a new request. It does nothing
    /// while the stored list is null, as after a failed fetch.
    /// </summary>
    public void DisplayLeaderboardForCurrenetTrack()
    {
        if (RankingRaceDatabase.LeaderboardsForTracks != null)
        {
            var leaderboardsForCurrentTrack =
               RankingRaceDatabase.LeaderboardsForTracks.First(leaderboard => leaderboard.Track == PlayerInfoPrefs.CurrentTrack);

            DisplayLeaderboardForTrack(leaderboardsForCurrentTrack);
        }
    }

}
