/*
 * Turns the three level-score request types into JSON with LitJson's JsonMapper; the leaderboard
 * request is built here from its four values, while save and delete requests arrive already built.
 */
using System.Collections.Generic;
using LitJson;

namespace Assets.Scripts.LevelScores
{
    public static class JsonRequestsFactory
    {
        public static string GetSaveBestTimeOnTracksRequestJson(SaveBestTimeOnTracksRequest request)
        {
            return JsonMapper.ToJson(request);
        }

        public static string GetDeleteAccountRequestJson(DeleteAccountRequest request)
        {
            return JsonMapper.ToJson(request);
        }

        public static string GetLeadboardsForTracksRequestJson(string gameName, List<string> tracks, string uniqueGuid, int amount)
        {
            var request = new GetLeadboardsForTracksRequest()
            {
                GameName = gameName,
                Tracks = tracks,
                UniqueGuid = uniqueGuid,
                Amount = amount
            };

            return JsonMapper.ToJson(request);
        }
    }
}
