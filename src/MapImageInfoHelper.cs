/*
 * Marks a map image with the track it belongs to.
 */
using UnityEngine;

public class MapImageInfoHelper : MonoBehaviour {

    public TrackInfo.TrackType TrackType;
}
