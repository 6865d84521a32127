// Stand-in for the game's leaderboard server. Serves SaveScore, GetLeadboardsForTracks and DeleteAccount
// (JSON posted, JSON answered) on the loopback address and port given on its command line, with the scores
// in memory: every answer is computed from what it was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class LeaderboardServer
{
    class Player
    {
        public string Nick;
        public readonly Dictionary<string, string> BestTimes = new Dictionary<string, string>();
    }

    readonly Dictionary<string, Dictionary<string, Player>> games = new Dictionary<string, Dictionary<string, Player>>();
    readonly HttpListener listener = new HttpListener();

    public static void Main(string[] args)
    {
        new LeaderboardServer(args[0], int.Parse(args[1]));
        Console.WriteLine("Leaderboard server listening on http://" + args[0] + ":" + args[1] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public LeaderboardServer(string address, int port)
    {
        listener.Prefixes.Add("http://" + address + ":" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            try
            {
                var answer = Answer(context.Request);
                context.Response.StatusCode = answer == null ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // A request that can't be read, or one still open when the server stops: its connection is dropped.
                context.Response.Abort();
            }
        }
    }

    string Answer(HttpListenerRequest request)
    {
        var body = JsonNode.Parse(new StreamReader(request.InputStream).ReadToEnd());
        lock (games)
        {
            switch (request.Url.Segments.Last())
            {
                case "SaveScore": return SaveScore(body);
                case "GetLeadboardsForTracks": return GetLeaderboards(body);
                case "DeleteAccount": return DeleteAccount(body);
                default: return null;
            }
        }
    }

    Dictionary<string, Player> Players(JsonNode request)
    {
        var gameName = (string)request["GameName"];
        if (!games.ContainsKey(gameName)) games[gameName] = new Dictionary<string, Player>();
        return games[gameName];
    }

    string SaveScore(JsonNode request)
    {
        var players = Players(request);
        var guid = (string)request["UniqueGuid"];
        if (!players.ContainsKey(guid)) players[guid] = new Player();
        var player = players[guid];
        player.Nick = (string)request["Nick"];
        foreach (var best in request["BestTimeOnTracks"].AsArray())
        {
            var track = (string)best["Track"];
            var time = (string)best["BestTime"];
            if (!player.BestTimes.ContainsKey(track) || TimeSpan.Parse(time) < TimeSpan.Parse(player.BestTimes[track]))
                player.BestTimes[track] = time;
        }
        return "true";
    }

    string GetLeaderboards(JsonNode request)
    {
        var players = Players(request);
        var guid = (string)request["UniqueGuid"];
        var amount = (int)request["Amount"];
        var answer = new JsonArray();
        foreach (var trackNode in request["Tracks"].AsArray())
        {
            var track = (string)trackNode;
            var ranked = players.Where(p => p.Value.BestTimes.ContainsKey(track))
                .OrderBy(p => TimeSpan.Parse(p.Value.BestTimes[track])).ToList();
            var position = ranked.FindIndex(p => p.Key == guid);
            var first = Math.Max(0, Math.Min(position - amount / 2, ranked.Count - amount));
            answer.Add(new JsonObject
            {
                ["Track"] = track,
                ["BestTimeOnTrackTopPlayers"] = Rows(ranked, 0, amount, track),
                ["BestTimeOnTrackPlayerSourandings"] = position < 0 ? null : Rows(ranked, first, amount, track)
            });
        }
        return answer.ToJsonString();
    }

    static JsonArray Rows(List<KeyValuePair<string, Player>> ranked, int first, int amount, string track)
    {
        var rows = new JsonArray();
        for (var i = first; i < Math.Min(ranked.Count, first + amount); i++)
            rows.Add(new JsonObject
            {
                ["Ranking"] = i + 1,
                ["Nick"] = ranked[i].Value.Nick,
                ["UniqueGuid"] = ranked[i].Key,
                ["BestTime"] = ranked[i].Value.BestTimes[track]
            });
        return rows;
    }

    string DeleteAccount(JsonNode request)
    {
        return Players(request).Remove((string)request["UniqueGuid"]) ? "true" : "false";
    }
}
