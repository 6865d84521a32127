/*
 * Holds a reference to a rewarded-videos object; its Start does nothing.
 */
using UnityEngine;

public class GetCarPointsWindowController : MonoBehaviour {

    public GameObject WatchRewardedVideos;

	void Start () {
	
	}
}
