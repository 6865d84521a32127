/*
 * Sends JSON POST requests with Unity's WWW inside coroutines and reports each outcome through an
 * event. Each public method returns at once after starting a coroutine on this component. The
 * coroutine builds the request with BuildWwwRequest, waits for it and raises one event. A save
 * raises an event with no result, account deletion reports a bool, and a leaderboard fetch passes
 * a parsed list, or null on error. Deletion checks the request itself each frame so that it can
 * give up after a time limit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.LevelScores;
using LitJson;

namespace Assets._AGame.LevelScores
{
    public class LeaderboardsRepository : MonoBehaviour
    {
        public event OnRankingRacesScoresSavedDelegate OnScoresSavedInRepository;
        public event OnAccountDeletedDelegate OnAccountDeletedFromRepository;
        public event OnGetLeaderboardsFinnishedDelegate OnGetLeaderboardsFromRepositoryFinnished;

        public void SaveBestTimeOnTracks(string endpoint, string input)
        {
            StartCoroutine(SaveBestTimeOnTracksCourutine(endpoint, input));
        }

        IEnumerator SaveBestTimeOnTracksCourutine(string endpoint, string input )
        {
            WWW www = BuildWwwRequest(input, endpoint);
 
            yield return www;
 
            OnScoresSavedInRepository();
        }

        public void DeleteAccount(string endpoint, string input )
        {
            StartCoroutine(DeleteAccountCourtine(endpoint, input));
        }

        IEnumerator DeleteAccountCourtine(string endpoint, string input)
        {
            WWW www = BuildWwwRequest(input, endpoint);

            // Deletion waits for at most 60 seconds of added-up frame time, checking isDone once
            // per frame. At 60 frames per second that is about 3600 frames before the timeout flag
            // is set.
            const float timeOut = 60f;
            float timer = 0f;
            bool connectionTimeoutHappend = false;
            while(!www.isDone)
            {
                if (timer > timeOut)
                {
                    connectionTimeoutHappend = true;
                    break;
                }

                timer += Time.deltaTime;
 
                yield return null; 
            }
            
            InterpreteResponse(connectionTimeoutHappend, www);
        }

        /// <summary>
        /// Reduces the result to one bool. A timeout or a transport error gives false. Otherwise
        /// the body must parse with bool.TryParse, as "True" or "false" do, and any other body,
        /// including an empty one, gives false.
        /// </summary>
        private void InterpreteResponse(bool connectionTimeout, WWW www)
        {
           
            if (connectionTimeout)
            {
                OnAccountDeletedFromRepository(false);
            }
            else if (www.error != null)
            {
                OnAccountDeletedFromRepository(false);
            }
            else
            { 
                bool successfulyDeleted;
                var parseSucceded = bool.TryParse(www.text, out successfulyDeleted);
                if (parseSucceded)
                {
                    OnAccountDeletedFromRepository(successfulyDeleted);
                }
                else
                {
                    OnAccountDeletedFromRepository(false);
                }
            }
        }

        public void GetLeaderboards(string endpoint, string input)
        {
            StartCoroutine(GetLeaderboardsCourutine(endpoint, input));
        }
        
        IEnumerator GetLeaderboardsCourutine(string endpoint, string input )
        {
            WWW www = BuildWwwRequest(input, endpoint);
 
            yield return www;
 
            // A null or empty error means success. LitJson then maps the body directly to a list
            // of LeaderboardsForTrack, so the JSON property names must match the class.
            if (string.IsNullOrEmpty(www.error))
            {
                var playerRanks = JsonMapper.ToObject<List<LeaderboardsForTrack>>(www.text);

                OnGetLeaderboardsFromRepositoryFinnished(playerRanks);
            }
            else
            {
                OnGetLeaderboardsFromRepositoryFinnished(null);
            }
        }

        /// <summary>
        /// Giving WWW a byte body makes it send a POST. The JSON text is encoded as UTF-8 and sent
        /// with an application/json Content-Type header.
        /// </summary>
        public static WWW BuildWwwRequest(string jsonInput, string url)
        {
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var rawDataAsByteArray = Encoding.UTF8.GetBytes(jsonInput);
            
            WWW www = new WWW(url, rawDataAsByteArray, headers);
            return www;
        }
            
    }
}
