/*
 * Sets up the scene for the player's chosen car and game mode, then reacts to race and collection
 * events. Start reads the car, track and mode from PlayerInfoPrefs; in RankingRace it zeroes the
 * car's engine torque until RaceStarted restores the saved value. RaceFinished, called by
 * CheckPointsController, compares the timer with the stored best time. AddCarPoint counts
 * collected points and pauses the game through Time.timeScale when a car unlocks, until
 * HideUnlockedCarWindowIfCarWasUnlocked resumes it. The load and restart methods log play time
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using System;
using Assets.Scripts;
using UnityEngine.Cloud.Analytics;
using Assets;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;

public class GameController : MonoBehaviour
{
    public GameMode GameMode;

    public CarMenuInfo[] Cars;
    public TrackInGameInfo[] Tracks;

    public Assets.ExitWindowController ExitWindowController;

    private CarMenuInfo CurrentCar;
    private TrackInGameInfo CurrentTrack;

    public RCCCarCamera CarCamera;
    public GameObject SkidMarkController;
    public GameObject SkyCamera;
    public GameObject RacingUI;

    public GameObject CarPointCollectedWindow;
    public GameObject AllCarPointsCollectedWindow;
    public Text CarPointsCollected;

    public GameObject CarPointsCollectionController;

    public GameObject NewCarUnlockedWindow;
    public Image NewCarUnlockedImage;

    public GameObject Jumps;
    public GameObject AdditionalBuildigsInRaceMode;

    public NoRecordWindowController NoRecordWindowController;
    public NewRecordWindowController NewRecordWindowController;

    public GameObject LoadingWindow;

    public TimerController TimerController;

    public Transform StartPosition;
    public DistanceCounter distanceCounter;

    public Image LoadingImage;

    public Sprite LoadingImageOnFreePlay;
    public Sprite LoadingImageOnRacingRace;

    public GamePlayTimer GamePlayTimer;

    public InterstitialController InterstitialController;

    /// <summary>
    /// Engine torque read before Start may zero it for a ranking race; RaceStarted writes it back.
    /// </summary>
    private float holderForCarTorqueValueOfCurrentCar;

    void Start()
    {
        // First throws if no car's carType name matches the stored current car string.
        CurrentCar = Cars.First(car => car.carType.ToString() == PlayerInfoPrefs.CurrentCar);

        // Saved before the mode branch, because the RankingRace branch overwrites the torque with
        // 0.
        holderForCarTorqueValueOfCurrentCar = CurrentCar.GetComponent<RCCCarControllerV2>().engineTorque;

        CurrentCar.Activate();

        CurrentCar.transform.parent = null;

        CarCamera.playerCar = CurrentCar.transform;

        CurrentCar.GetComponent<RCCCarControllerV2>().mobileController = true;

        SkidMarkController.SetActive(true);

        // The mode is stored as an enum name string, so it is compared with each value's ToString;
        // any other string skips both branches.
        if (PlayerInfoPrefs.GameMode == GameMode.RankingRace.ToString())
        {
            CurrentTrack = Tracks.First(track => track.trackType.ToString() == PlayerInfoPrefs.CurrentTrack);
            CurrentTrack.Activate();

            AdditionalBuildigsInRaceMode.SetActive(true);

            // Zero torque keeps the car from accelerating until RaceStarted restores the saved
            // value.
            CurrentCar.GetComponent<RCCCarControllerV2>().engineTorque = 0;

            CurrentCar.transform.position = CurrentTrack.RaceStartingPosition.position;
            CurrentCar.transform.rotation = CurrentTrack.RaceStartingPosition.rotation;

            TimerController.gameObject.SetActive(true);
        }
        else if (PlayerInfoPrefs.GameMode == GameMode.FreePlay.ToString())
        {
            CurrentCar.Collider.transform.Translate(new Vector3(0, 0.6f, 0));
            AllCarPointsCollectedWindow.SetActive(true);
            CarPointsCollectionController.SetActive(true);
            // 15 is the fixed total shown after the collected count, for example "7/15".
            CarPointsCollected.text = PlayerInfoPrefs.CarPointsCollected + "/" + 15;

            Jumps.SetActive(true);
        }

        // Runs after either branch may have moved the car, so the camera starts 5 units above its
        // final position.
        CarCamera.transform.position = CurrentCar.transform.position + Vector3.up * 5;

        if (PlayerInfoPrefs.GyroScopeSteeringIsOn)
        {
            CurrentCar.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
        }
    }

    public void ShowExitWindow()
    {
        ExitWindowController.ShowExitWindow();
    }

    public void RaceFinished()
    {
        PlayerInfoPrefs.WasGamePlayed = true;

        RacingUI.SetActive(false);

        // With no stored time on this track, any finish is recorded as the new best.
        if (PlayerInfoPrefs.WasCurrentTrackFinnished())
        {
            TimeSpan bestTimeOnTrack = PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack();
            // Strictly less: a time equal to the best shows the no-record window and saves
            // nothing.
            if (TimerController.ellapsedTime < bestTimeOnTrack)
            {
                NewRecordWindowController.Show(TimerController.ellapsedTime);
                PlayerInfoPrefs.SetBestRaceInfoOnCurrentTrack(TimerController.ellapsedTime);
            }
            else
            {
                NoRecordWindowController.Show(TimerController.ellapsedTime);
            }
        }
        else
        {
            // Show runs before the save in both record branches, so the window can still read the
            // previous best.
            NewRecordWindowController.Show(TimerController.ellapsedTime);
            PlayerInfoPrefs.SetBestRaceInfoOnCurrentTrack(TimerController.ellapsedTime);
        }

        CarCamera.gameObject.SetActive(false);

        // CurrentTrack is only assigned in the RankingRace branch of Start, so this expects a
        // ranking race.
        CurrentTrack.TrackSkyCamera.SetActive(true);
    }

    /// <summary>
    /// Increments the stored count, refreshes the label, shows the collected window and schedules
    /// it to hide two seconds later.
    /// </summary>
    public void AddCarPoint()
    {
        PlayerInfoPrefs.CarPointsCollected++;
        CarPointsCollected.text = PlayerInfoPrefs.CarPointsCollected + "/" + 15;

        CarPointCollectedWindow.SetActive(true);
        if (IsCarUnlocked())
        {
            ShowCarUnlockedWindow();    
        }

        // Invoke runs on scaled time, so while an unlock holds timeScale at zero the window stays
        // up until play resumes.
        Invoke("HideCarPointCollecedWindow", 2);
    }

    private bool IsCarUnlocked()
    {
        // True only when the new count exactly equals some car's carPointToUnlock, so each car
        // unlocks on one specific point.
        return Cars.Any(car => car.carPointToUnlock == PlayerInfoPrefs.CarPointsCollected);
    }

    private void ShowCarUnlockedWindow()
    {
        // Freezes scaled time and mutes the listener; HideUnlockedCarWindowIfCarWasUnlocked
        // restores both to 1.
        Time.timeScale = 0;
        AudioListener.volume = 0;

        Game.AudioController.PlayCarUnlockedSound();

        CarMenuInfo unlockedCar = Cars.First(car => car.carPointToUnlock == PlayerInfoPrefs.CarPointsCollected);
        // The event name and its single key are both the car type followed by " unlocked".
        UnityAnalytics.CustomEvent(unlockedCar.carType + " unlocked", new Dictionary<string, object>{{unlockedCar.carType + " unlocked", 0}});
        NewCarUnlockedImage.sprite = unlockedCar.CarImage;
        NewCarUnlockedWindow.SetActive(true);
    }

    public void HideUnlockedCarWindowIfCarWasUnlocked()
    {
        Time.timeScale = 1;
        NewCarUnlockedWindow.SetActive(false);
        AudioListener.volume = 1;
    }

    public void HideCarPointCollecedWindow()
    {
        CarPointCollectedWindow.SetActive(false);
    }

    /// <summary>
    /// Sets SeeRanks true before loading the Menu scene, whereas LoadMenu sets it false.
    /// </summary>
    public void LoadRanks()
    {
        GamePlayTimer.RegisterPlayTime();
        PlayerInfoPrefs.SeeRanks = true;
        SetProperLoadingImage();
        LoadingWindow.SetActive(true);
        Application.LoadLevel("Menu");
    }

    void SetProperLoadingImage()
    {
        if (PlayerInfoPrefs.GameMode == GameMode.FreePlay.ToString())
        {
            LoadingImage.sprite = LoadingImageOnFreePlay;
        }
        else
        {
            LoadingImage.sprite = LoadingImageOnRacingRace;
        }
    }
    public void LoadMenu()
    {
        // timeScale and listener volume persist across scene loads, so both are reset in case the
        // menu is opened while an unlock window has paused and muted the game.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PlayerInfoPrefs.SeeRanks = false;
        GamePlayTimer.RegisterPlayTime();
        SetProperLoadingImage();
        LoadingWindow.SetActive(true);
        Application.LoadLevel("Menu");
    }

    public void RaceStarted()
    {
        CurrentCar.GetComponent<RCCCarControllerV2>().engineTorque = holderForCarTorqueValueOfCurrentCar;
    }

    /// <summary>
    /// Logs play time and reloads the current scene by name; RestartGameInWindow does the same.
    /// </summary>
    public void RestartGame()
    {
        GamePlayTimer.RegisterPlayTime();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void RestartGameInWindow()
    {
        GamePlayTimer.RegisterPlayTime();
        Application.LoadLevel(Application.loadedLevelName);
    }

    private void InitPreviousBestTime()
    {
        TimeSpan prevoiusBestTime = TimerController.ellapsedTime + TimeSpan.FromSeconds(1);
        var bestRaceInfo = new BestRaceInfo()
        {
            CarType = "Garrardo",
            BestTime = prevoiusBestTime.ToString(),
            Track = "Track01"
        };

        PlayerInfoPrefs.SetBestRaceInfo(bestRaceInfo);
    }

    public bool isInDebugMode = false; 
}
