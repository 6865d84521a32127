/*
 * In-scene track object holding its type, the race start transform and a sky camera; Activate and
 * Disactivate toggle the whole track.
 */
using UnityEngine;

public class TrackInGameInfo : MonoBehaviour {
    public TrackInfo.TrackType trackType;
    public Transform RaceStartingPosition;
    public GameObject TrackSkyCamera;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disactivate()
    {
        gameObject.SetActive(false);
    }
}
