/*
 * Describes a track with a name and distance stored as strings, two pivot transforms, and
 * show/hide helpers.
 */
using UnityEngine;

public class TrackInfo : MonoBehaviour {

    public TrackType trackType;

    public string Name;
    public string Distance;

    public Transform CameraPivot;
    public Transform ActiveRectPivot;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disactivate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// GameController matches these member names against the stored current track string through
    /// ToString, so renaming a member stops saved selections from matching.
    /// </summary>
    public enum TrackType
    {
        Track01,
        Track02,
        Track03,
        Track04,
        Track05,
    }
}
