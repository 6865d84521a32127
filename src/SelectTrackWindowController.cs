/*
 * Lets the player step through tracks in array order, storing each choice in
 * PlayerInfoPrefs.CurrentTrack. Each step steers two SmoothMovement targets: the camera toward the
 * track's pivot and a highlight rectangle toward its active-rect pivot. Show and Start both
 * resolve the current track from the stored name, and Hide sends the camera to a parked position.
 * Track texts are mirrored into a second set used by the ranks window.
 */
using Assets.Scripts;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class SelectTrackWindowController : WindowController
{
    public TrackInfo[] Tracks;

    private TrackInfo CurrentTrack;

    public Transform ScrollPivotPosition;
    public Transform OnEnabledPosition;

	public SlideAppearPanel TopPanel;
	public SlideAppearPanel BottomPanel;
    public SmoothMovement SmoothCameraMovement;

    public SmoothMovement SmoothActiveRectMovement;

    public Transform CameraPositionOnHide;

    public Text TrackType, TrackName, TrackDistance,TrackTypeInRanksWindow,TrackNameInRanksWindow,TrackDistanceInRanksWindow;


    public event ButtonClickedDelegate OnPlayButtonClicked;

    public event ButtonClickedDelegate OnBackButtonClicked;

    

    public void PlayButtonClicked()
    {
        OnPlayButtonClicked();
    }

    public void BackButtonClicked()
    {
        OnBackButtonClicked();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
		TopPanel.Show ();
		BottomPanel.Show ();
        // The track is re-resolved from the stored name on every Show; First throws if no track
        // matches.
        CurrentTrack = Tracks.First(track => track.trackType.ToString() == PlayerInfoPrefs.CurrentTrack);

        SmoothCameraMovement.target = CurrentTrack.CameraPivot;
        ChangeTrackInfo();
    }

    public void Hide()
    {
        TopPanel.Hide();
        BottomPanel.Hide();
        SmoothCameraMovement.target = CameraPositionOnHide;
    }


    void Start()
    {
        CurrentTrack = Tracks.First(track => track.trackType.ToString() == PlayerInfoPrefs.CurrentTrack);
        // Only Start calls Activate on the initial track; Show does not.
        CurrentTrack.Activate();
        SmoothActiveRectMovement.target = CurrentTrack.ActiveRectPivot;
    }

    public void NextTrack()
    {
        // Stepping stops at the first and last tracks rather than wrapping around.
        if(CurrentTrack.trackType != Tracks.Last().trackType)
       {
            CurrentTrack.Disactivate();
            CurrentTrack = GetNextTrack();
           // Unlike car selection, every track is saved immediately, with no lock check.
           PlayerInfoPrefs.CurrentTrack = CurrentTrack.trackType.ToString();
            CurrentTrack.Activate();
           ChangeTrackInfo();
       }
    }

    public void PreviusTrack()
    {
        if (CurrentTrack.trackType != Tracks.First().trackType)
       {
            CurrentTrack.Disactivate();
            CurrentTrack = GetPrevTrack();
           PlayerInfoPrefs.CurrentTrack = CurrentTrack.trackType.ToString();
            CurrentTrack.Activate();
           ChangeTrackInfo();
       }
    }

    private void ChangeTrackInfo()
    {
        // Each chained assignment writes one value into both the selector text and its
        // ranks-window copy.
        TrackTypeInRanksWindow.text=TrackType.text = CurrentTrack.trackType.ToString();
        TrackNameInRanksWindow.text=TrackName.text = CurrentTrack.Name;
        TrackDistanceInRanksWindow.text=TrackDistance.text = CurrentTrack.Distance;
        SmoothCameraMovement.target = CurrentTrack.CameraPivot;
        SmoothActiveRectMovement.target = CurrentTrack.ActiveRectPivot;
    }



    private TrackInfo GetNextTrack()
    {
        // The index is the enum value plus one, so Tracks must be ordered by trackType starting at
        // 0.
        return Tracks[(int) CurrentTrack.trackType + 1];
    }
   
    private TrackInfo GetPrevTrack()
   {
        return Tracks[(int)CurrentTrack.trackType - 1];
    }
    
   
}
