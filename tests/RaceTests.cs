/*
 * Plays races through Session's typed commands. Each test writes PlayerInfoPrefs, loads a scene
 * and sends commands such as enter, wait, set, click or a component and method name. It then
 * checks scene objects, UI texts, stored prefs and printed lines. Timed steps are checked after a
 * long enough wait or with LeaderboardTests.Until, which polls until its condition holds.
 */
using System;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : Session
{
    /// <summary>
    /// Prefs are written before Start because the scene takes mode, track and car from them as it
    /// loads; the ranking test finds CarF1_2 and only Track03 active.
    /// </summary>
    void Race(string mode, string track = "Track01", string car = "F1_1")
    {
        PlayerInfoPrefs.GameMode = mode;
        PlayerInfoPrefs.CurrentTrack = track;
        PlayerInfoPrefs.CurrentCar = car;
        Start("Game_city");
    }

    /// <summary>
    /// Only the next checkpoint counts when entered, so they go in this order, and entering
    /// CheckPoint3 ends the race.
    /// </summary>
    void Finish() { Do("enter CheckPoint1", "enter CheckPoint2", "enter CheckPoint3"); }

    [Fact]
    public void RankingRaceCountsDownStartsTheClockAndEndsAtTheLastCheckPointWithANewRecord()
    {
        PlayerInfoPrefs.GyroScopeSteeringIsOn = true;
        Race("RankingRace", "Track03", "F1_2");
        var car = Get<RCCCarControllerV2>("CarF1_2");
        Assert.Equal(new Vector3(200, 0, -100).ToString(), car.transform.position.ToString());
        Assert.True(car.engineTorque == 0 && car.useAccelerometerForSteer && Active("Track03") && !Active("Track01"));
        Do("wait 1.1");
        Assert.Equal("3", Text("StartCountDownText"));
        LeaderboardTests.Until(() => Text("StartCountDownText") == "START!");
        Assert.Equal(350, car.engineTorque);
        LeaderboardTests.Until(() => Text("SecondsOnScreen") == "00" && Active("TimeOnScreen") && !Get<Text>("StartCountDownText").enabled);

        // CheckPoint2 is not active yet, so entering it first is ignored; entering CheckPoint1
        // then hands over to CheckPoint2.
        Do("enter CheckPoint2");
        Assert.False(Active("CheckPoint2"));
        Do("enter CheckPoint1");
        Assert.True(Active("CheckPoint2") && !Active("CheckPoint1"));
        // The 0.2 second wait sets the lower end of the range checked below.
        Do("wait 0.2", "enter CheckPoint2", "enter CheckPoint3");
        // Finishing swaps the racing UI and car camera for the result window and the track's sky
        // camera.
        Assert.True(Active("NewRecordWindow") && !Active("RacingUI") && !Active("CarCamera") && Active("Track03/TrackSkyCamera"));
        var time = PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack();
        Assert.InRange(time.TotalSeconds, 0.2, 1);
        Assert.Equal(time.ToRaceTimeString(), Text("NewRecordTime"));
    }

    [Fact]
    public void ASlowerRaceShowsTheStoredBestAndAFasterOneStoresTheNewRecord()
    {
        // The stored time afterwards is TimeSpan.Zero, so this instant finish records zero. That
        // is no record against 00:00:00 but is one against 01:02.3, shown as 01:02:300.
        PlayerInfoPrefs.SetBestRaceInfo(new BestRaceInfo { Track = "Track01", BestTime = "00:00:00", CarType = "F1_1" });
        Race("RankingRace");
        Finish();
        Assert.True(Active("NoRecordWindow") && !Active("NewRecordWindow"));
        Assert.Equal("00:00:00", Text("BestRaceTime"));

        PlayerInfoPrefs.SetBestRaceInfo(new BestRaceInfo { Track = "Track01", BestTime = "00:01:02.3000000", CarType = "F1_1" });
        Race("RankingRace");
        Finish();
        Assert.True(Active("NewRecordWindow") && !Active("NoRecordWindow"));
        Assert.Equal("01:02:300", Text("PrevoisRecordTime"));
        Assert.Equal(TimeSpan.Zero, PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack());
    }

    [Fact]
    public void FreePlayCountsCarPointsAndPausesOnACarUnlockUntilTheWindowIsClosed()
    {
        // One point is already counted and part 1 is already collected, so CarPoint1 starts hidden
        // and the counter reads 1/15.
        PlayerInfoPrefs.CarPointsCollected = 1;
        PlayerInfoPrefs.SetWasPartCollected(1, true);
        Race("FreePlay");
        Assert.True(Active("Jumps") && !Find("CarPoint1").activeSelf && Active("CarPoint2"));
        Assert.Equal("1/15", Text("CarPointsCollected"));

        Do("enter CarPoint2");
        Assert.Equal("2/15", Text("CarPointsCollected"));
        Assert.True(Active("CarPointCollectedWindow") && !Active("NewCarUnlockedWindow") && Find("CarPoint2") == null);
        Count(1, "[audio] AudioScource plays CarPointCollectedSound");
        Do("wait 2.1");
        Assert.False(Active("CarPointCollectedWindow"));

        Do("enter CarPoint3", "wait 2.1");
        // The third point unlocks F1_2: time scale and listener volume drop to 0, and both windows
        // are still open after 2.1 seconds.
        Assert.True(Time.timeScale == 0 && AudioListener.volume == 0 && Active("NewCarUnlockedWindow") && Active("CarPointCollectedWindow"));
        Count(1, "[audio] AudioScource plays CarUnlockedSound");
        Count(1, "[analytics] F1_2 unlocked {F1_2 unlocked: 0}");
        // Closing the unlock window restores time and volume and, after the wait, hides both
        // windows.
        Do("GameController HideUnlockedCarWindowIfCarWasUnlocked", "wait 2.1");
        Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && !Active("NewCarUnlockedWindow") && !Active("CarPointCollectedWindow"));

        // Collected points persist in prefs, so a new race hides CarPoint2 and CarPoint3 and shows
        // CarPoint4.
        Race("FreePlay");
        Assert.False(Find("CarPoint3").activeSelf || Find("CarPoint2").activeSelf);
        Assert.True(Active("CarPoint4"));
    }

    [Fact]
    public void LeavingShowsTheExitWindowRestartsOrGoesBackToTheMenuSendingThePlayTime()
    {
        Race("FreePlay");
        Do("GameController ShowExitWindow");
        Assert.True(Active("ExitWindow"));
        var game = Get<GameController>("GameController");
        Do("GameController RestartGame");
        Assert.Equal("Game_city", Application.loadedLevelName);
        Assert.True(game != Get<GameController>("GameController") && !Active("ExitWindow"));
        Do("GameController LoadMenu");
        Assert.Equal("Menu", Application.loadedLevelName);
        // Restart and return to the menu each send one FreePlay PLAYTIME event, giving two.
        Count(2, "[analytics] FreePlay PLAYTIME {FreePlay PLAYTIME: ");
    }

    [Fact]
    public void SeeRanksOpensTheMenuOnTheRankings()
    {
        PlayerInfoPrefs.Nick = "Me";
        Race("RankingRace");
        Do("GameController LoadRanks", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        // The rankings panel slides in instead of the game mode panel, and the SeeRanks flag has
        // been cleared.
        Assert.True(Shown("RankingTopPanel") && !Shown("GameModeTopPanel") && !PlayerInfoPrefs.SeeRanks);
    }

    [Fact]
    public void MotionPiecesMoveOverFrames()
    {
        Race("FreePlay");
        Do("set CarF1_1 speed 36", "wait 0.5");
        // Here speed 36 is taken as km/h: 10 m/s over 0.5 s gives about 5, hence the range 4 to 6.
        Assert.InRange(Get<DistanceCounter>("DistanceCounter").distance, 4, 6);
        Assert.Equal(new Vector3(0, 100, 0).ToString(), Find("MapCamera").transform.position.ToString());
        var chase = Find("ChaseCamera").transform.position;
        Assert.True(chase.x == 0 && Math.Abs(chase.z + 10) < 0.01 && chase.y > 1 && chase.y < 5);
        Assert.Equal(new Vector3(0, 3, 0).ToString(), Find("Arrow").transform.position.ToString());
        Assert.Equal(45, Find("Arrow").transform.eulerAngles.y, 1);
        Assert.InRange(Find("CarPoint1").transform.eulerAngles.y, 30, 60);
        Do("set Pedal input 1");
        Assert.Equal("SpriteWhenClicked", Get<Image>("Pedal/Image").sprite.name);
        Do("set Pedal input 0", "wait 0.1");
        Assert.Equal("Normal", Get<Image>("Pedal/Image").sprite.name);

        Start();
        Do("wait 1.1", "click RankingRaceButton", "wait 0.5");
        // Half a second into its move the menu camera is between 500 and 999; by 3 seconds it
        // reaches 1000.
        Assert.InRange(Find("MenuCamera").transform.position.x, 500, 999);
        Do("wait 2.5");
        Assert.Equal(new Vector3(1000, 0, 0).ToString(), Find("MenuCamera").transform.position.ToString());
        Assert.Equal(new Vector3(0, 0, 0).ToString(), Find("TrackTopPanel").transform.position.ToString());
        Assert.Equal(new Vector3(0, -1000, 0).ToString(), Find("GameModeTopPanel").transform.position.ToString());
    }

    [Fact]
    public void InterstitialShowsAfterTheSetNumberOfGamesAndTheCountStartsAgainAndTheBannerEventIsPassedOn()
    {
        PlayerInfoPrefs.HasPlayerAgreedToPolicy = true;
        Start("Policy");
        WaitFor("Menu");
        bool? banner = null;
        Get<InterstitialHandler>("Adverts").OnBannerEnabled += enabled => banner = enabled;
        // Loading the game and two restarts make three games and bring one interstitial; four more
        // restarts bring just one more, so the count began again.
        Do("MenuController LoadGame", "wait 0.1", "GameController RestartGame", "GameController RestartGame", "wait 0.1");
        Count(1, "[ads] interstitial shown");
        for (var i = 0; i < 4; i++) Do("GameController RestartGame", "wait 0.1");
        Count(2, "[ads] interstitial shown");
        Do("Adverts RiseEnableButton true");
        Assert.True(banner);
    }
}
