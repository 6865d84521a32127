/*
 * Builds LeaderboardsForTrack objects from a JSON array response by reading it by hand with
 * JSONObject. JsonToLeaderboardsForTracks walks the top-level list and GetLeaderbordsForTrack
 * reads each element's track name and two player arrays. GetListOfBestScoresFromJson then maps
 * every array entry to a BestScoreOnTrackWithRankPosition through
 * GetBestScoreWithPositionFromJson.
 */
using System.Collections.Generic;
using LitJson;

namespace Assets._AGame.LevelScores.Helpers
{   
    public static class ScoresJsonConverter
    {
        public static List<LeaderboardsForTrack> JsonToLeaderboardsForTracks(string jsonResponse)
        {
            var jsonObj = new JSONObject(jsonResponse);
            List<JSONObject> jsonLeaderboardsForTracks = jsonObj.list; 

            var leaderboardsForTrackList = new List<LeaderboardsForTrack>();
            foreach (var jsonLeaderboardsForTrack in jsonLeaderboardsForTracks)
            {   
                var leaderboardsForTrack = GetLeaderbordsForTrack(jsonLeaderboardsForTrack); 
                
                leaderboardsForTrackList.Add(leaderboardsForTrack);
            }
            return leaderboardsForTrackList;
        }

        private static LeaderboardsForTrack GetLeaderbordsForTrack(JSONObject jsonLeaderboardsForTrack)
        {
            var leaderboardForTrack = new LeaderboardsForTrack();
            leaderboardForTrack.Track = jsonLeaderboardsForTrack["Track"].str;

            // The top-players array is used without a null check, so every track object must
            // contain it.
            var bestTimeOnTrackTopPlayerJsons = jsonLeaderboardsForTrack["BestTimeOnTrackTopPlayers"].list;
            // The surroundings key is spelled "BestTimeOnTrackPlayerSourandings" here, and the key
            // must match the response exactly.
            var bestTimeOnTrackSurladingsJsons = jsonLeaderboardsForTrack["BestTimeOnTrackPlayerSourandings"].list;
            
            var bestTimeOnTrackTopPlayers = GetListOfBestScoresFromJson(bestTimeOnTrackTopPlayerJsons);
                    
            var bestTimeOnTrackPlayerSourandings = new List<BestScoreOnTrackWithRankPosition>();
            // A missing surroundings list stays null instead of empty, because
            // LeaderboardsForTrack.WasPlayerRecordSavedOnTrack treats null as "the player has no
            // saved record on this track".
            if (bestTimeOnTrackSurladingsJsons == null)
            {
                bestTimeOnTrackPlayerSourandings = null;
            }
            else
            {
                bestTimeOnTrackPlayerSourandings = GetListOfBestScoresFromJson(bestTimeOnTrackSurladingsJsons);
            }
                
            leaderboardForTrack.BestTimeOnTrackPlayerSourandings = bestTimeOnTrackPlayerSourandings;
            leaderboardForTrack.BestTimeOnTrackTopPlayers = bestTimeOnTrackTopPlayers;

            return leaderboardForTrack;
        }

        private static List<BestScoreOnTrackWithRankPosition> GetListOfBestScoresFromJson(List<JSONObject> topPlayers)
        {
            var result = new List<BestScoreOnTrackWithRankPosition>(); 
            
            foreach (var topPlayer in topPlayers)
            {
                var bestScoreWithPosition = GetBestScoreWithPositionFromJson(topPlayer);

                result.Add(bestScoreWithPosition);
            }
            
            return result;
        }

        private static BestScoreOnTrackWithRankPosition GetBestScoreWithPositionFromJson(JSONObject bestTimeOnTrackJsonObject)
        {
            var bestScoreWithPosition = new BestScoreOnTrackWithRankPosition();

            bestScoreWithPosition.Nick = bestTimeOnTrackJsonObject["Nick"].str;
            bestScoreWithPosition.UniqueGuid = bestTimeOnTrackJsonObject["UniqueGuid"].str;
            // Ranking comes in as a JSON number and the cast drops any fraction, so 3.0 becomes 3.
            // BestTime stays a string.
            bestScoreWithPosition.Ranking = (int)bestTimeOnTrackJsonObject["Ranking"].n;
            bestScoreWithPosition.BestTime = bestTimeOnTrackJsonObject["BestTime"].str;

            return bestScoreWithPosition;
        }
    }
}
