using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets._AGame.LevelScores;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using UnityEngine;
using Xunit;

public class LeaderboardTests : IDisposable
{
    readonly LeaderboardServer server;
    readonly string url;
    readonly RankingRaceDatabase database;
    List<LeaderboardsForTrack> leaderboards;
    bool? deleted;

    public LeaderboardTests()
    {
        Engine.Clear();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerPrefs.DeleteAll();
        var port = FreePort();
        server = new LeaderboardServer("127.0.0.1", port);
        url = "http://127.0.0.1:" + port;
        var scores = new GameObject("RankingRaceDatabase");
        database = scores.AddComponent<RankingRaceDatabase>();
        database.LeaderboardsRepository = scores.AddComponent<LeaderboardsRepository>();
        database.LevelScoresApiUrl = url;
        database.OnGetLeaderboardsFinnished += result => leaderboards = result;
        database.OnAccountDeleted += success => deleted = success;
        Engine.Frame();
    }

    public void Dispose() { server.Stop(); }

    internal static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    internal static void Until(Func<bool> done)
    {
        for (var i = 0; i < 500 && !done(); i++) Engine.Run(0.01f);
        Assert.True(done());
    }

    void Save(string guid, string nick, params string[] trackAndTime)
    {
        var saved = false;
        OnRankingRacesScoresSavedDelegate onSaved = () => saved = true;
        database.OnScoreSaved += onSaved;
        database.SaveBestTimeOnTracks(new SaveBestTimeOnTracksRequest
        {
            UniqueGuid = guid,
            Nick = nick,
            GameName = PlayerInfoPrefs.GameName,
            BestTimeOnTracks = Enumerable.Range(0, trackAndTime.Length / 2)
                .Select(i => new BestRaceInfo { Track = trackAndTime[2 * i], BestTime = trackAndTime[2 * i + 1], CarType = "F1_1" }).ToList()
        });
        Until(() => saved);
        database.OnScoreSaved -= onSaved;
    }

    List<LeaderboardsForTrack> Leaderboards(string asking)
    {
        PlayerInfoPrefs.UniqueGuid = asking;
        leaderboards = null;
        database.GetLeaderboards();
        Until(() => leaderboards != null);
        return leaderboards;
    }

    [Fact]
    public void SavedTimesComeBackRankedByTimeWithSurroundingsOnlyWhereThePlayerHasATime()
    {
        Save("a", "Ann", "Track01", "00:01:10.5000000", "Track02", "00:02:00");
        Save("b", "Bob", "Track01", "00:00:59.2500000");

        var result = Leaderboards("b");

        Assert.Equal(PlayerInfoPrefs.AvailableTracks, result.Select(l => l.Track));
        var track1 = result[0];
        Assert.Equal(new[] { "Bob", "Ann" }, track1.BestTimeOnTrackTopPlayers.Select(p => p.Nick));
        Assert.Equal(new[] { 1, 2 }, track1.BestTimeOnTrackTopPlayers.Select(p => p.Ranking));
        Assert.Equal("00:00:59.2500000", track1.BestTimeOnTrackTopPlayers[0].BestTime);
        Assert.Contains(track1.BestTimeOnTrackPlayerSourandings, p => p.UniqueGuid == "b" && p.Ranking == 1);
        Assert.False(result[1].WasPlayerRecordSavedOnTrack());
        Assert.Equal("Ann", Assert.Single(result[1].BestTimeOnTrackTopPlayers).Nick);
    }

    [Fact]
    public void SavingAgainKeepsTheLowerTimeAndTakesTheNewNick()
    {
        Save("a", "Ann", "Track01", "00:01:00");
        Save("a", "Anna", "Track01", "00:01:30");
        Save("b", "Bob", "Track01", "00:00:50");
        Save("b", "Bobby", "Track01", "00:00:40");

        var top = Leaderboards("a")[0].BestTimeOnTrackTopPlayers;

        Assert.Equal(new[] { "Bobby:00:00:40", "Anna:00:01:00" }, top.Select(p => p.Nick + ":" + p.BestTime));
    }

    [Fact]
    public void SurroundingsHoldThePlayerAmongTheRowsAroundIt()
    {
        for (var i = 1; i <= 20; i++) Save("p" + i, "P" + i, "Track03", TimeSpan.FromSeconds(i).ToString());

        var track3 = Leaderboards("p18")[2];

        Assert.Equal(11, track3.BestTimeOnTrackTopPlayers.Count);
        Assert.Equal(Enumerable.Range(10, 11), track3.BestTimeOnTrackPlayerSourandings.Select(p => p.Ranking));
    }

    [Fact]
    public void DeletedAccountAnswersTrueOnceAndLeavesTheLeaderboards()
    {
        Save("a", "Ann", "Track01", "00:01:00");
        Save("b", "Bob", "Track01", "00:01:20");
        PlayerInfoPrefs.UniqueGuid = "a";

        database.DeleteAccount(new DeleteAccountRequest { GameName = PlayerInfoPrefs.GameName, UniqueGuid = "a" });
        Until(() => deleted != null);
        Assert.True(deleted);
        Assert.Equal("Bob", Assert.Single(Leaderboards("b")[0].BestTimeOnTrackTopPlayers).Nick);

        deleted = null;
        database.DeleteAccount(new DeleteAccountRequest { GameName = PlayerInfoPrefs.GameName, UniqueGuid = "a" });
        Until(() => deleted != null);
        Assert.False(deleted);
    }

    [Fact]
    public void WithNoServerTheLeaderboardsAnswerNullAndDeletionFails()
    {
        server.Stop();
        var answered = false;
        database.OnGetLeaderboardsFinnished += result => answered = true;

        database.GetLeaderboards();
        database.DeleteAccount(new DeleteAccountRequest { GameName = PlayerInfoPrefs.GameName, UniqueGuid = "a" });

        Until(() => answered && deleted != null);
        Assert.Null(leaderboards);
        Assert.False(deleted);
    }

    [Fact]
    public void IosRepositoryDoesTheThreeCallsThroughBestHttp()
    {
        var ios = new GameObject("Ios").AddComponent<LeaderboardsRepositoryForIos>();
        var saved = false;
        var tops = new List<List<LeaderboardsForTrack>>();
        var deletions = new List<bool>();
        ios.OnScoresSavedInRepository += () => saved = true;
        ios.OnGetTopPlayersFromRepositoryFinnished += tops.Add;
        ios.OnAccountDeletedFromRepository += deletions.Add;
        var request = "{\"GameName\":\"ECS\",\"UniqueGuid\":\"a\",";

        ios.SaveScores(url + "/SaveScore", request + "\"Nick\":\"Ann\",\"BestTimeOnTracks\":[{\"Track\":\"Track01\",\"BestTime\":\"00:01:02.5000000\"}]}");
        var topRequest = request + "\"Tracks\":[\"Track01\",\"Track02\"],\"Amount\":11}";
        ios.GetTopPlayers(url + "/GetLeadboardsForTracks", topRequest);
        ios.GetTopPlayers(url + "/Unknown", topRequest);
        ios.DeleteAccount(url + "/DeleteAccount", request.TrimEnd(',') + "}");
        server.Stop();
        ios.GetTopPlayers(url + "/GetLeadboardsForTracks", topRequest);
        ios.DeleteAccount(url + "/DeleteAccount", request.TrimEnd(',') + "}");

        Assert.True(saved);
        Assert.Equal(3, tops.Count);
        var top = tops[0];
        Assert.Null(tops[1]);
        Assert.Null(tops[2]);
        Assert.Equal("00:01:02.5000000", top[0].BestTimeOnTrackTopPlayers.Single(p => p.Nick == "Ann" && p.Ranking == 1).BestTime);
        Assert.Equal("a", top[0].BestTimeOnTrackPlayerSourandings.Single().UniqueGuid);
        Assert.Null(top[1].BestTimeOnTrackPlayerSourandings);
        Assert.Equal(new[] { true, false }, deletions);
    }
}
