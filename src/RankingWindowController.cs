/*
 * Drives the ranking window's slide-in panels. On Show it opens either the top and bottom
 * leaderboard panels or the name-entry panel, depending on whether a name was chosen, then
 * refreshes the leaderboard and the player's rank for the current track. Profile, name-change and
 * account-delete panels swap with each other through paired show and hide methods. When
 * ChooseNameWindowController reports a chosen name, the name panel closes and the player's cached
 * leaderboard entries are renamed before the board is redrawn.
 */
using UnityEngine;
using Assets.Scripts;
using Assets._AGame;
using UnityEngine.UI;

public class RankingWindowController : WindowController
{
 public LeaderboardsWindowController LeaderboardsWindowController;
 
 public ChooseNameWindowController ChooseNameWindowController;

 public SlideAppearPanel TopPanel;
 
 public SlideAppearPanel BottomPanel;

    public SlideAppearPanel NameChangePanel;

    public SlideAppearPanel PlayerProfilePanel;

    public SlideAppearPanel AccountDeletePanel;

    public SlideAppearPanel AccountDeleteInProgressPanel;

    public PlayerTrackRankingInMenu playerRankInfoInRankingWindow;

	public GameObject BlackBackGround;
    public event ButtonClickedDelegate OnPlayButtonClicked;

    public event ButtonClickedDelegate OnBackButtonClicked;

 public void PlayButtonClicked()
 {
     // The event is invoked directly, so a listener must be subscribed before the button is used.
     OnPlayButtonClicked();
 }

 public void BackButtonClicked()
 {
     OnBackButtonClicked();
 }

    void Start()
    {
        // Ties name selection to HideNameChangePanel, which restores the main panels and renames
        // the player's leaderboard entries.
        ChooseNameWindowController.OnNameChosen += HideNameChangePanel;
    }

 public void Show()
 {
     this.gameObject.SetActive(true);
    if (PlayerInfoPrefs.HasNameBeenChoosen())
     {
         
         TopPanel.Show();
         BottomPanel.Show();
     }
     else
     {
         NameChangePanel.Show();
         // Input is focused right away, so a first-time player types a name before any leaderboard
         // panel slides in.
         NameChangePanel.GetComponent<ChooseNameWindowController>().FocuseOnInput();
     }

	 BlackBackGround.SetActive (true);

     LeaderboardsWindowController.DisplayLeaderboardForCurrenetTrack();
     playerRankInfoInRankingWindow.UpdateRankInfoForCurrentTrackOnView();
 }

    public void ShowPlayerProfilePanel()
    {

        TopPanel.Hide();
        BottomPanel.Hide();
        PlayerProfilePanel.Show();

    }

    public void HidePlayerProfilePanel()
    {
        PlayerProfilePanel.Hide();
        TopPanel.Show();
        BottomPanel.Show();
    }

    public void ShowNameChangePanel()
    {
        NameChangePanel.GetComponent<ChooseNameWindowController>().FocuseOnInput();
        PlayerProfilePanel.Hide();
        NameChangePanel.Show();

    }

    public void HideNameChangePanel()
    {
        NameChangePanel.Hide();
        TopPanel.Show();
        BottomPanel.Show();
        UpdateLeaderboardWithNewNick();
    }


    private void UpdateLeaderboardWithNewNick()
    {
        // Only track leaderboards that have a surroundings list are scanned here. Every entry
        // carrying the player's UniqueGuid gets the new Nick.
        var leaderboards =LeaderboardsWindowController.RankingRaceDatabase.LeaderboardsForTracks.FindAll(g => g.BestTimeOnTrackPlayerSourandings != null);
            leaderboards.ForEach(leaderboardsForTrack => leaderboardsForTrack.BestTimeOnTrackPlayerSourandings.FindAll(bestScoreOnTrack => bestScoreOnTrack.UniqueGuid == PlayerInfoPrefs.UniqueGuid).ForEach(currentPlayerScore=>currentPlayerScore.Nick=PlayerInfoPrefs.Nick));

        // Top-player lists are scanned on every track without a null filter. The current track's
        // board is then redrawn from the updated cache.
        LeaderboardsWindowController.RankingRaceDatabase.LeaderboardsForTracks.ForEach(leaderboardsForTrack => leaderboardsForTrack.BestTimeOnTrackTopPlayers.FindAll(bestScoreOnTrack =>bestScoreOnTrack.UniqueGuid == PlayerInfoPrefs.UniqueGuid).ForEach(currentPlayerScore=> currentPlayerScore.Nick=PlayerInfoPrefs.Nick));
         LeaderboardsWindowController.DisplayLeaderboardForCurrenetTrack();
    }

    public void ShowAccountDeletePanel()
    {
        PlayerProfilePanel.Hide();
        AccountDeletePanel.Show();
    }

    public void HideAccountDeletePanel()
    {
        AccountDeletePanel.Hide();
        PlayerProfilePanel.Show();
    }

    public void ShowAccountDeleteInProgressPanel()
    {
        // Deletion is started on the leaderboard controller before the progress panel appears.
        // Nothing in this class hides that panel again.
        this.LeaderboardsWindowController.DeleteAccountClicked();
        AccountDeletePanel.Hide();
        AccountDeleteInProgressPanel.Show();

    }

 /// <summary>
 /// Slides the panels out but leaves the window's GameObject active, whereas Show activates it.
 /// </summary>
 public void Hide()
 {
     TopPanel.Hide();
     BottomPanel.Hide();
	 BlackBackGround.SetActive (false);
 }
}
