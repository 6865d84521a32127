/*
 * Makes the same save, leaderboard and delete calls through BestHTTP instead of WWW and reports
 * each outcome through an event. Each public method builds a POST request with a UTF-8 JSON body
 * and a callback, then sends it. The callback turns the response into one event. Leaderboard JSON
 * is converted by ScoresJsonConverter, not LitJson, and a null list signals failure.
 */
using System;
using UnityEngine;
using Assets.Scripts.LevelScores;
using BestHTTP;
using Assets._AGame.LevelScores.Helpers;
using System.Text;

namespace Assets._AGame.LevelScores
{
    public class LeaderboardsRepositoryForIos : MonoBehaviour
    {

        public event OnRankingRacesScoresSavedDelegate OnScoresSavedInRepository;
        public event OnGetLeaderboardsFinnishedDelegate OnGetTopPlayersFromRepositoryFinnished;
        public event OnAccountDeletedDelegate OnAccountDeletedFromRepository;

        public void SaveScores(string endpoint, string input)
        {
            var UTF8 = new UTF8Encoding();

            // The callback is given in the constructor. Send returns at once, and BestHTTP calls
            // the callback when the request ends.
            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnSaveAndDownloadResponseRecived);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = UTF8.GetBytes(input);

            request.Send();
        }
        
        /// <summary>
        /// Raises the save event for every outcome, including a null response or a failed status.
        /// </summary>
        public void OnSaveAndDownloadResponseRecived(HTTPRequest originalRequest, HTTPResponse response)
        {
            OnScoresSavedInRepository();
        }

        public void GetTopPlayers(string endpoint, string input)
        {
            var UTF8 = new UTF8Encoding();

            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnGetTopPlayersResponseRecived);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = UTF8.GetBytes(input);

            request.Send();
        }

        private void OnGetTopPlayersResponseRecived(HTTPRequest originalRequest, HTTPResponse response)
        {
            // A null response or a status that is not a success gives null instead of a list.
            if (response != null && response.IsSuccess)
            {
                string responseText = response.DataAsText;

                var playerRanks = ScoresJsonConverter.JsonToLeaderboardsForTracks(responseText);

                OnGetTopPlayersFromRepositoryFinnished(playerRanks);
            }
            else
            {
                OnGetTopPlayersFromRepositoryFinnished(null);
            }
        }


        public void DeleteAccount(string endpoint, string input)
        {
            var UTF8 = new UTF8Encoding();

            var request = new HTTPRequest(new Uri(endpoint), HTTPMethods.Post, OnAccountDeletedResponseRecived);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            request.RawData = UTF8.GetBytes(input);

            request.Send();
        }

        /// <summary>
        /// A missing or failed response gives false. A successful one must have a body that
        /// bool.TryParse accepts, such as "True", or the result is also false.
        /// </summary>
        public void OnAccountDeletedResponseRecived(HTTPRequest originalRequest, HTTPResponse response)
        {
            if (response == null || !response.IsSuccess)
            {
                Debug.Log("Error during deletion");
                OnAccountDeletedFromRepository(false);
            }
            else
            {
                bool success;
                var result = bool.TryParse(response.DataAsText, out success);

                if (result)
                {
                    OnAccountDeletedFromRepository(success);
                }
                else
                {
                    OnAccountDeletedFromRepository(false);
                }
            }

        }

    }
}
