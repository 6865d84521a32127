/*
 * Checks PlayerInfoPrefs against PlayerPrefs redirected to a new temporary file. xUnit makes a new
 * instance for each test, so the constructor gives each test an empty store. Parallel runs are off
 * because that file path and PlayerInfoPrefs are static.
 */
using System;
using System.IO;
using Assets.Scripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerInfoPrefsTests
{
    public PlayerInfoPrefsTests()
    {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void BestTimeIsStoredPerTrackAndOnlyFinishedTracksAreListed()
    {
        PlayerInfoPrefs.CurrentTrack = "Track02";
        PlayerInfoPrefs.SetBestRaceInfoOnCurrentTrack(new TimeSpan(0, 0, 1, 2, 345));

        Assert.Equal(new TimeSpan(0, 0, 1, 2, 345), PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack());
        var listed = Assert.Single(PlayerInfoPrefs.GetBestTimeOnTracks());
        Assert.Equal("Track02", listed.Track);
        Assert.Equal("F1_1", listed.CarType);
        // The saved file holds the best time under a key made of bestTimeOnTrack and the track
        // name.
        Assert.Contains("bestTimeOnTrackTrack02", File.ReadAllText(PlayerPrefs.FilePath));
    }

    [Fact]
    public void RankCountsAsBeatenUntilAnEarlierRankIsStored()
    {
        // With nothing stored, the rank reads as beaten.
        Assert.True(PlayerInfoPrefs.GetRankInfo("Track01").wasRankBeaten);

        PlayerInfoPrefs.SetRankInfo("Track01", new Assets._AGame.RankInfo { Rank = 4, wasRankBeaten = false });

        Assert.False(PlayerInfoPrefs.GetRankInfo("Track01").wasRankBeaten);
        Assert.Equal(4, PlayerInfoPrefs.GetRankInfo("Track01").Rank);
    }
}
