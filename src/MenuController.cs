/*
 * Drives the main menu's window flow by wiring window controllers' button events to methods that
 * show one window, hide others and move the ScrollMenu target. Start creates a player id while no
 * name exists, wires the ranking-race path, may show the rate box once, and jumps to the rankings
 * window when the SeeRanks flag is set. The select-car window serves both modes, so its Back, Play
 * and FreePlay events are rewired whenever it opens. Each loading method shows a loading window
 * and schedules LoadGame two seconds later.
 */
using System;
using Assets;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class MenuController : MonoBehaviour
{
    public SelectGameModeWindowController SelectGameModeWindowController;
    public SelectTrackWindowController SelectTrackWindowController;
    public RankingWindowController RankingWindowController;
    public LoadingWindowController LoadingWindowController;
    public LoadingWindowController LoadingWindowControllerOnFreePlay;
    public RateMessageBox RateMessageBoxController;
    public SelectCarWindowController SelectCarWindowController;

    public SmoothMovement ScrollMenu;

    void Start()
    {
        // Until a name has been chosen, every menu start replaces the stored id with a new GUID.
        // The id stays fixed only once a name is saved.
        if (!Assets.Scripts.PlayerInfoPrefs.HasNameBeenChoosen())
        {
            Assets.Scripts.PlayerInfoPrefs.UniqueGuid = Guid.NewGuid().ToString();
        }

        // These subscriptions set up the ranking-race path: mode, track, rankings, car, loading.
        // ShowSelectCarWindowOnFreePlay and ShowSelectCarWindow later swap the select-car
        // handlers.
        SelectGameModeWindowController.OnRankingRaceButtonClicked += ShowSelectTrackWindow;
        SelectGameModeWindowController.OnFreePlayButtonClicked += ShowSelectCarWindowOnFreePlay;
        
        SelectTrackWindowController.OnBackButtonClicked += ShowGameModeWindow;
        SelectTrackWindowController.OnPlayButtonClicked += ShowRankingsWindow;
        
        RankingWindowController.OnBackButtonClicked += ShowSelectTrackWindowFromRankings;
        RankingWindowController.OnPlayButtonClicked += ShowSelectCarWindow; ;

        SelectCarWindowController.OnBackButtonClicked += ShowRankingsWindowControllerFromSelectCar;
        SelectCarWindowController.OnPlayButtonClicked += ShowLoadingWindowController;

        // The rate box shows at most once, on a start with exactly 5 collected points, or exactly
        // 3 points plus at least one finished track. For example, 3 points and no best time keeps
        // it hidden, and 4 points never triggers it.
        if (!Assets.Scripts.PlayerInfoPrefs.WasRateMessageBoxShown)
        {
            if (Assets.Scripts.PlayerInfoPrefs.CarPointsCollected == 5 || ((Assets.Scripts.PlayerInfoPrefs.CarPointsCollected == 3) && TrackWasPlayed()))
            {
                RateMessageBoxController.Show();
                Assets.Scripts.PlayerInfoPrefs.WasRateMessageBoxShown = true;
            }
            
        }

        // SeeRanks is a one-shot request. It is cleared first, then the track window opens
        // (setting GameMode to RankingRace), then the rankings window.
        if (Assets.Scripts.PlayerInfoPrefs.SeeRanks)
        {
            Assets.Scripts.PlayerInfoPrefs.SeeRanks = false;
            ShowSelectTrackWindow();
            ShowRankingsWindow();
        }
    }

    private bool TrackWasPlayed()
    {
        return Assets.Scripts.PlayerInfoPrefs.GetBestTimeOnTracks().Count > 0;
    }
    /// <summary>
    /// Switches the select-car window to free play: Back returns to the mode window, and both Play
    /// and FreePlay load free play. Removing a handler that was never added does nothing in C#, so
    /// the removals are harmless on the first call.
    /// </summary>
    public void ShowSelectCarWindowOnFreePlay()
    {

        SelectCarWindowController.OnBackButtonClicked -= ShowRankingsWindowControllerFromSelectCar;
        SelectCarWindowController.OnBackButtonClicked += ShowGameModeWindow;

        SelectCarWindowController.OnFreePlayButtonClicked -= ShowFreePlayLoadingScreenFromRacingRace;
        SelectCarWindowController.OnFreePlayButtonClicked += ShowLoadingWindowControllerOnFreePlay;

        SelectCarWindowController.OnPlayButtonClicked -= ShowLoadingWindowController;
        SelectCarWindowController.OnPlayButtonClicked += ShowLoadingWindowControllerOnFreePlay;

        // Set here because the free-play path does not pass through ShowSelectTrackWindow, which
        // writes RankingRace.
        Assets.Scripts.PlayerInfoPrefs.GameMode = GameMode.FreePlay.ToString();

        SelectCarWindowController.transform.position = SelectCarWindowController.OnEnabledPositionOnFreePlay.position;
        ScrollMenu.target = SelectCarWindowController.ScrollPivotPositionOnFreePlay;
        SelectCarWindowController.Show();
        SelectGameModeWindowController.Hide();

    }

    public void ShowRankingsWindowControllerFromSelectCar()
    {
        // Rankings are shown at the track window's pivot, the same target ShowRankingsWindow
        // leaves in place after ShowSelectTrackWindow.
        ScrollMenu.target = SelectTrackWindowController.ScrollPivotPosition;

        SelectCarWindowController.Hide();
        RankingWindowController.Show();
        
    }

    /// <summary>
    /// Opening the track list is what marks the session as a ranking race. The window is moved to
    /// its enabled position before being shown.
    /// </summary>
    public void ShowSelectTrackWindow()
    {
        Assets.Scripts.PlayerInfoPrefs.GameMode = GameMode.RankingRace.ToString();
        SelectTrackWindowController.transform.position = SelectTrackWindowController.OnEnabledPosition.position;
        ScrollMenu.target = SelectTrackWindowController.ScrollPivotPosition;
        SelectTrackWindowController.Show();
        SelectGameModeWindowController.Hide();
    }

    /// <summary>
    /// Restores ranking-race wiring on the select-car window. Both Play handlers are removed and
    /// ShowLoadingWindowController is added once, so reopening leaves a single Play handler.
    /// FreePlay switches to ShowFreePlayLoadingScreenFromRacingRace, which writes FreePlay mode
    /// before loading.
    /// </summary>
    public void ShowSelectCarWindow()
    {

        SelectCarWindowController.OnBackButtonClicked -= ShowGameModeWindow;
        SelectCarWindowController.OnBackButtonClicked += ShowRankingsWindowControllerFromSelectCar;
        SelectCarWindowController.OnPlayButtonClicked -= ShowLoadingWindowControllerOnFreePlay;
        SelectCarWindowController.OnPlayButtonClicked -= ShowLoadingWindowController;
        SelectCarWindowController.OnPlayButtonClicked += ShowLoadingWindowController;

        SelectCarWindowController.OnFreePlayButtonClicked += ShowFreePlayLoadingScreenFromRacingRace;
        SelectCarWindowController.OnFreePlayButtonClicked -= ShowLoadingWindowControllerOnFreePlay;

        SelectCarWindowController.transform.position = SelectCarWindowController.OnEnabledPosition.position;
        SelectCarWindowController.Show();

        RankingWindowController.Hide();
        ScrollMenu.target = SelectCarWindowController.ScrollPivotPosition;
    }

    public void ShowSelectTrackWindowFromRankings()
    {

        SelectTrackWindowController.Show();
        RankingWindowController.Hide();
    }

    /// <summary>
    /// Leaves the scroll target unchanged, so rankings appear wherever the track window put it.
    /// </summary>
    public void ShowRankingsWindow()
    {
        SelectTrackWindowController.Hide();
        RankingWindowController.Show();
    }

    /// <summary>
    /// Runs when free play is picked from the ranking-path car window. GameMode still holds
    /// RankingRace here and is overwritten, and the free-play loading window is placed at the
    /// ranking loading window's position and pivot.
    /// </summary>
    public void ShowFreePlayLoadingScreenFromRacingRace()
    {
        Assets.Scripts.PlayerInfoPrefs.GameMode = GameMode.FreePlay.ToString();

        LoadingWindowControllerOnFreePlay.transform.position = LoadingWindowController.OnEnabledPosition.position;
        ScrollMenu.target = LoadingWindowController.ScrollPivotPosition;
        LoadingWindowControllerOnFreePlay.Show();

        // Invoke runs LoadGame after two seconds, while the loading window is showing.
        Invoke("LoadGame", 2f);
    }

    public void ShowGameModeWindow()
    {
        ScrollMenu.target = SelectGameModeWindowController.ScrollPivotPosition;

        SelectGameModeWindowController.Show();
        SelectTrackWindowController.Hide();
        SelectCarWindowController.Hide();
    }
    public void ShowLoadingWindowController()
    {

        LoadingWindowController.transform.position = LoadingWindowController.OnEnabledPosition.position;
        ScrollMenu.target = LoadingWindowController.ScrollPivotPosition;
        LoadingWindowController.Show();


        // The analytics event name and its only parameter key are both the track name plus "
        // played", e.g. "Track02 played" with value 0.
        string playedTrackKey = Assets.Scripts.PlayerInfoPrefs.CurrentTrack + " played";

        Dictionary<string, object> eventTrackInfo = new Dictionary<string, object>();
        eventTrackInfo.Add(Assets.Scripts.PlayerInfoPrefs.CurrentTrack + " played", 0);
        UnityAnalytics.CustomEvent(playedTrackKey, eventTrackInfo);

        Invoke("LoadGame", 2f);
    }

    /// <summary>
    /// Unlike ShowLoadingWindowController, this neither repositions the window nor sends an
    /// analytics event.
    /// </summary>
    public void ShowLoadingWindowControllerOnFreePlay()
    {
        ScrollMenu.target = LoadingWindowControllerOnFreePlay.ScrollPivotPosition;
        LoadingWindowControllerOnFreePlay.Show();

        Invoke("LoadGame", 2f);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the three delayed loads.
    /// </summary>
    public void LoadGame()
    {
        Application.LoadLevel("Game_city");
    }

    void HideAllWindows()
    {
        SelectTrackWindowController.Hide();
        SelectGameModeWindowController.Hide();
        LoadingWindowController.Hide();
    }
}
