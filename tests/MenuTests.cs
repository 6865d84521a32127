using System.Collections.Generic;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
    void Me(string track = null, string time = null)
    {
        PlayerInfoPrefs.Nick = "Me";
        PlayerInfoPrefs.UniqueGuid = "me";
        if (track != null) PlayerInfoPrefs.SetBestRaceInfo(new BestRaceInfo { Track = track, BestTime = time, CarType = "F1_1" });
    }

    void Leaderboards()
    {
        Start();
        LeaderboardTests.Until(() => !Active("Leaderboards/Loading"));
    }

    [Fact]
    public void FirstStartAsksConsentThenKeepsTheAdsAndLaterStartsGoStraightToTheMenu()
    {
        Start("Policy");
        Do("wait 0.6", "PolicyController OpenPrivacyPolicy", "PolicyController IAgreeButtonClicked");
        Assert.True(Active("PolicyWindow") && !Active("PolicyMessage") && Active("PolicyController/Loading"));
        Assert.Contains("[open url] https://privacy.example.com/city-racing", Output.ToString());
        WaitFor("Menu");
        Assert.True(Active("Adverts") && Active("UnityAdsObject") && PlayerInfoPrefs.HasPlayerAgreedToPolicy);

        Start("Policy");
        Do("wait 0.6");
        Assert.False(Active("PolicyWindow"));
        WaitFor("Menu");
    }

    [Fact]
    public void SplashLoadsTheMenu()
    {
        Start("Splash");
        Do("wait 0.3");
        Assert.Equal("Splash", Application.loadedLevelName);
        WaitFor("Menu");
    }

    [Fact]
    public void GameModeLeadsToTracksOrCarsWithTheButtonSound()
    {
        Start();
        Do("wait 1.1");
        Assert.True(Shown("GameModeTopPanel"));
        Do("click RankingRaceButton");
        Assert.True(Shown("TrackTopPanel") && !Shown("GameModeTopPanel"));
        Assert.Equal("RankingRace", PlayerInfoPrefs.GameMode);
        Do("SelectTrackWindow BackButtonClicked", "click FreePlayButton");
        Assert.True(Shown("CarTopPanel") && !Shown("TrackTopPanel"));
        Assert.Equal("FreePlay", PlayerInfoPrefs.GameMode);
        Count(1, "[audio] FreePlayButton plays click");
    }

    [Fact]
    public void TracksStepAndStopAtTheFirstAndLastAndTheChoiceIsKept()
    {
        Start();
        Do("click RankingRaceButton", "SelectTrackWindow PreviusTrack");
        Assert.Equal("Track01", PlayerInfoPrefs.CurrentTrack);
        for (var i = 0; i < 5; i++) Do("SelectTrackWindow NextTrack");
        Assert.Equal("Track05", PlayerInfoPrefs.CurrentTrack);
        Assert.Equal("Skyline", Text("TrackTopPanel/TrackName"));
        Assert.Equal("5.2 KM", Text("RankingTopPanel/TrackDistance"));
        Do("SelectTrackWindow PreviusTrack");
        Start();
        Do("click RankingRaceButton");
        Assert.Equal("Track04", Text("TrackTopPanel/TrackType"));
    }

    [Fact]
    public void LeaderboardsShowTopListAloneOrWithSurroundingsOrWithoutAndTheConnectionProblem()
    {
        OtherPlayer("a", "Ann", "Track01", "00:01:00");
        OtherPlayer("b", "Bob", "Track01", "00:01:10");
        OtherPlayer("c", "Cid", "Track01", "00:01:20");
        Me();
        Leaderboards();
        Assert.True(Active("TopRanks") && !Active("PlayerSourandings") && !Active("TopRanksAlone"));
        Assert.Equal("Ann", Text("TopRanks/Row1/Name"));

        Me("Track01", "00:01:30.1234567");
        Leaderboards();
        Assert.True(Active("TopRanks") && Active("PlayerSourandings") && !Active("TopRanksAlone"));
        Assert.Equal(new[] { "4", "Me", "01", "30", "123" }, new[] { Text("PlayerSourandings/Row4/Ranking"), Text("PlayerSourandings/Row4/Name"),
            Text("Row4/BestTimeMinutes"), Text("Row4/BestTimeSeconds"), Text("Row4/BestTimeMiliseconds") });
        Assert.Equal(new Color(1, 0.8f, 0), Get<Text>("PlayerSourandings/Row4/Name").color);
        Assert.Equal(new Color(1, 1, 1), Get<Text>("PlayerSourandings/Row3/Name").color);
        Assert.False(Active("PlayerSourandings/Row5"));

        Me("Track01", "00:00:50");
        Leaderboards();
        Assert.True(Active("TopRanksAlone") && !Active("TopRanks") && !Active("PlayerSourandings"));
        Assert.Equal("Me", Text("TopRanksAlone/Row1/Name"));

        Server.Stop();
        Leaderboards();
        Assert.True(Active("ConnectionProblemMessage"));
    }

    [Fact]
    public void RanksShowPostfixAndArrowUpWhenHeldOrRisenAndDownWhenFallen()
    {
        Me("Track01", "00:01:00");
        PlayerInfoPrefs.SetBestRaceInfo(new BestRaceInfo { Track = "Track02", BestTime = "00:01:00", CarType = "F1_1" });
        OtherPlayer("a", "Ann", "Track02", "00:00:50");
        Leaderboards();
        Assert.Equal("1ST", Text("Track01Rank/ActiveRankInfo/Rank") + Text("Track01Rank/ActiveRankInfo/TH_postfix"));
        Do("wait 0.1");
        // On the 1280-pixel screen: startDistance 1 x (2 + 1280 / 800) + distance 1 x 1280 / 800 x one letter.
        Assert.Equal(5.2f, Find("Track01Rank/ActiveRankInfo/TH_postfix").transform.position.x, 3);
        Assert.Equal("2ND", Text("Track02Rank/ActiveRankInfo/Rank") + Text("Track02Rank/ActiveRankInfo/TH_postfix"));
        Assert.Equal("RankingArrowUp", Get<Image>("Track02Rank/ActiveRankInfo/RankingArrow").sprite.name);
        Assert.True(Active("Track03Rank") && !Active("Track03Rank/ActiveRankInfo"));
        Assert.True(Find("RankInRankingWindow/MapTrack01").activeSelf);

        OtherPlayer("b", "Bob", "Track02", "00:00:40");
        Leaderboards();
        Assert.Equal("3RD", Text("Track02Rank/ActiveRankInfo/Rank") + Text("Track02Rank/ActiveRankInfo/TH_postfix"));
        Assert.Equal("RankingArrowDown", Get<Image>("Track02Rank/ActiveRankInfo/RankingArrow").sprite.name);

        PlayerInfoPrefs.CurrentTrack = "Track03";
        Leaderboards();
        Assert.True(Active("RankInRankingWindow/UnActiveRankInfo") && Find("RankInRankingWindow/MapTrack03").activeSelf);
    }

    [Fact]
    public void RankingsAskForANameUntilChosenAndAnEmptyEntryTakesThePlaceholder()
    {
        PlayerInfoPrefs.SetBestRaceInfo(new BestRaceInfo { Track = "Track01", BestTime = "00:01:00", CarType = "F1_1" });
        Leaderboards();
        Do("click RankingRaceButton", "SelectTrackWindow PlayButtonClicked");
        Assert.True(Shown("NameChangePanel") && !Shown("RankingTopPanel"));
        Do("type PlayerNameInput Zed", "NameChangePanel SaveNameClicked");
        Assert.Equal("Zed", PlayerInfoPrefs.Nick);
        Assert.True(Shown("RankingTopPanel") && !Shown("NameChangePanel"));
        Assert.Equal("Zed", Text("RankingTopPanel/PlayerName"));
        Assert.Equal("Zed", Text("PlayerProfilePanel/PlayerName"));
        Assert.Equal("Zed", Text("TopRanksAlone/Row1/Name"));

        PlayerPrefs.DeleteAll();
        Start();
        Do("type PlayerNameInput", "NameChangePanel SaveNameClicked");
        Assert.Equal("Racer", PlayerInfoPrefs.Nick);
    }

    [Fact]
    public void ProfileKeepsTheGyroscopeSwitchAndOpensThePrivacyLink()
    {
        Start();
        Do("click gyroSteeringToggle", "PlayerProfilePanel LoadPrivacyPolicyLink");
        Assert.True(PlayerInfoPrefs.GyroScopeSteeringIsOn);
        Start();
        Assert.True(Get<Toggle>("gyroSteeringToggle").isOn);
        Assert.Contains("[open url] https://privacy.example.com/city-racing", Output.ToString());
    }

    [Fact]
    public void DeletingTheAccountClearsEverythingOrSaysTheConnectionProblem()
    {
        Me("Track01", "00:01:00");
        Leaderboards();
        Do("RankingWindow ShowAccountDeleteInProgressPanel");
        LeaderboardTests.Until(() => Active("BackToMenuButton"));
        Assert.Equal("Account Deleted!", Text("AccountDeleteInProgressPanel/Message"));
        Assert.False(PlayerPrefs.HasKey("nickKey") || PlayerPrefs.HasKey("bestTimeOnTrackTrack01"));

        Do("AccountDeleteInProgressPanel BackToMainMenuClicked");
        Assert.False(Active("BackToMenuButton"));
        Server.Stop();
        Do("RankingWindow ShowAccountDeleteInProgressPanel");
        LeaderboardTests.Until(() => Active("BackToMenuButton"));
        Assert.Equal("Account Not Deleted - Connection Problem!", Text("AccountDeleteInProgressPanel/Message"));
    }

    [Fact]
    public void CarsStepStoppingAtTheEndsAndLockedOnesShowTheirCarPoints()
    {
        PlayerInfoPrefs.CarPointsCollected = 3;
        Start();
        Do("SelectCarWindow PreviusCar", "SelectCarWindow NextCar");
        Assert.Equal("F1_2", PlayerInfoPrefs.CurrentCar);
        Assert.False(Shown("CarLockedPanel"));
        Do("SelectCarWindow NextCar", "SelectCarWindow NextCar", "SelectCarWindow NextCar", "SelectCarWindow NextCar");
        Assert.True(Shown("CarLockedPanel") && Active("CarF1_5") && !Active("CarF1_4"));
        Assert.Equal("3/15", Text("playerCarParts"));
        Assert.Equal("F1_2", PlayerInfoPrefs.CurrentCar);
        Do("SelectCarWindow PreviusCar", "SelectCarWindow PreviusCar", "SelectCarWindow PreviusCar");
        Assert.False(Shown("CarLockedPanel"));
    }

    [Fact]
    public void RewardedVideoEarnsACarPointAndUnlocksACarAtItsThreshold()
    {
        PlayerInfoPrefs.HasPlayerAgreedToPolicy = true;
        PlayerInfoPrefs.CarPointsCollected = 1;
        Start("Policy");
        WaitFor("Menu");
        Do("wait 0.1", "SelectCarWindow NextCar", "GetCarPointsPanel ShowRewardedVideo");
        Assert.Equal(2, PlayerInfoPrefs.CarPointsCollected);
        Assert.True(PlayerInfoPrefs.GetWasCarPartCollected(2) && Shown("YouEarnedCarPointPanel") && !Shown("NewCarUnlockedPanel"));
        Do("GetCarPointsPanel ShowRewardedVideo");
        Assert.Equal("F1_2", PlayerInfoPrefs.CurrentCar);
        Assert.True(Shown("NewCarUnlockedPanel"));
        Assert.Equal("CarImage", Get<Image>("NewCarUnlockedImage").sprite.name);
        Count(2, "[analytics] RewardedVideoWatched {RewardedVideoWatched: 0}");
        Count(1, "[analytics] F1_2 unlocked {F1_2 unlocked: 0}");

        PlayerInfoPrefs.CarPointsCollected = 15;
        Do("GetCarPointsPanel ShowRewardedVideo");
        Assert.Equal(15, PlayerInfoPrefs.CarPointsCollected);
    }

    [Fact]
    public void RateBoxShowsOnceAtFiveCarPointsOrAtThreeWithATrackPlayed()
    {
        PlayerInfoPrefs.CarPointsCollected = 3;
        Start();
        Assert.False(Active("RateMessageBox"));
        Me("Track01", "00:01:00");
        Start();
        Assert.True(Active("RateMessageBox"));
        Start();
        Assert.False(Active("RateMessageBox"));

        PlayerPrefs.DeleteAll();
        PlayerInfoPrefs.CarPointsCollected = 5;
        Start();
        Assert.True(Active("RateMessageBox") && PlayerInfoPrefs.WasRateMessageBoxShown);
    }

    [Fact]
    public void GoingRacingShowsTheLoadingWindowSendsTheTrackEventAndLoadsTheGame()
    {
        Me();
        Start();
        Do("click RankingRaceButton", "SelectTrackWindow NextTrack", "SelectTrackWindow PlayButtonClicked", "RankingWindow PlayButtonClicked", "SelectCarWindow PlayButtonClicked");
        Assert.True(Active("LoadingWindow"));
        Count(1, "[analytics] Track02 played {Track02 played: 0}");
        Do("wait 1.5");
        Assert.Equal("Menu", Application.loadedLevelName);
        WaitFor("Game_city");

        Start();
        Do("click FreePlayButton", "SelectCarWindow PlayButtonClicked");
        Assert.True(Active("LoadingWindowOnFreePlay"));
        WaitFor("Game_city");
        Assert.Equal("FreePlay", PlayerInfoPrefs.GameMode);
    }

    [Fact]
    public void EventsSenderIsKeptAndPassesEachLoadedLevelOn()
    {
        PlayerInfoPrefs.HasPlayerAgreedToPolicy = true;
        Start("Policy");
        var levels = new List<int>();
        Get<EventsSender>("EventsSender").OnLevelWasLoadedEvent += levels.Add;
        WaitFor("Menu");
        Do("MenuController LoadGame");
        Assert.Equal(new[] { 2, 3 }, levels);
    }
}
