/*
 * Sends leaderboard requests to a web API and passes the results on as its own events. Start
 * subscribes to the three events of LeaderboardsRepository. Each public method builds a JSON body
 * with JsonRequestsFactory, appends an action name to LevelScoresApiUrl and hands both to the
 * repository. When the repository finishes, it raises an event that a private handler here turns
 * into the matching event of this class. Leaderboard results are also kept in
 * LeaderboardsForTracks so other code can read them later.
 */
using System.Collections.Generic;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets._AGame.LevelScores;
using UnityEngine;
using LitJson;


namespace Assets.Scripts.LevelScores
{
    public class RankingRaceDatabase : MonoBehaviour
    {
        public event OnRankingRacesScoresSavedDelegate OnScoreSaved;
        public event OnAccountDeletedDelegate OnAccountDeleted;
        public event OnGetLeaderboardsFinnishedDelegate OnGetLeaderboardsFinnished; 
        public string LevelScoresApiUrl;
        public List<LeaderboardsForTrack> LeaderboardsForTracks;
        public string GameName = "UNDEFINED";

        public LeaderboardsRepositoryForIos LeaderboardsRepositoryForIos;
        public LeaderboardsRepository LeaderboardsRepository;

        /// <summary>
        /// Connects the repository's completion events to the handlers below. A request that
        /// finishes before this runs is not passed on.
        /// </summary>
        void Start()
        {
            LeaderboardsRepository.OnScoresSavedInRepository += LeaderboardsRepositoryOnRankingRaceScoresSavedInRepository;
            LeaderboardsRepository.OnGetLeaderboardsFromRepositoryFinnished += OnGetLeaderboardsFromRepositoryFinnished;
            LeaderboardsRepository.OnAccountDeletedFromRepository += OnDeleteAccountFinnished;
        }

        public void DeleteAccount(DeleteAccountRequest deleteAccountRequest)
        {
            string input = JsonRequestsFactory.GetDeleteAccountRequestJson(deleteAccountRequest);

            // The endpoint is the base URL followed by "/DeleteAccount", so a base of X posts to
            // X/DeleteAccount.
            string endpoint = LevelScoresApiUrl + "/" + "DeleteAccount";

            LeaderboardsRepository.DeleteAccount(endpoint, input);
        }
        
        private void OnDeleteAccountFinnished(bool success)
        {
            OnAccountDeleted(success);
        }

        public void SaveBestTimeOnTracks(SaveBestTimeOnTracksRequest saveBestTimeOnTracksRequest)
        {
            string input = JsonRequestsFactory.GetSaveBestTimeOnTracksRequestJson(saveBestTimeOnTracksRequest);
            string endpoint = LevelScoresApiUrl + "/" + "SaveScore";

            LeaderboardsRepository.SaveBestTimeOnTracks(endpoint, input);
        }

        /// <summary>
        /// The repository raises this once the save request finishes, whether it succeeded or not.
        /// It is forwarded only when a listener exists.
        /// </summary>
        private void LeaderboardsRepositoryOnRankingRaceScoresSavedInRepository()
        {
            if (OnScoreSaved != null)
            {
                OnScoreSaved();
            }
        }

        /// <summary>
        /// Asks for the leaderboards of the five fixed tracks Track01 to Track05. It uses the game
        /// name and player id from PlayerInfoPrefs and passes the literal 11 as the factory's last
        /// argument.
        /// </summary>
        public void GetLeaderboards()
        {
            // An exception while building or starting the request is only logged. In that case no
            // leaderboard event is raised.
            try
            {
                string endpoint = LevelScoresApiUrl + "/" + "GetLeadboardsForTracks";

                var tracks = new List<string>()
                {
                    TrackInfo.TrackType.Track01.ToString(),
                    TrackInfo.TrackType.Track02.ToString(),
                    TrackInfo.TrackType.Track03.ToString(),
                    TrackInfo.TrackType.Track04.ToString(),
                    TrackInfo.TrackType.Track05.ToString()
                };

                string input = JsonRequestsFactory.GetLeadboardsForTracksRequestJson(PlayerInfoPrefs.GameName, tracks, PlayerInfoPrefs.UniqueGuid, 11);

                LeaderboardsRepository.GetLeaderboards(endpoint, input);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        /// <summary>
        /// Stores the list before raising the event, so listeners that read LeaderboardsForTracks
        /// see the new value. The list is null when the repository reports a failure.
        /// </summary>
        private void OnGetLeaderboardsFromRepositoryFinnished(List<LeaderboardsForTrack> leaderboardsForTracks)
        {
            LeaderboardsForTracks = leaderboardsForTracks;
            OnGetLeaderboardsFinnished(leaderboardsForTracks);
        }
    }
}
