/*
 * Connects a rewarded-video button to the scene's UnityAdsController, which is looked up once in
 * Start. When that controller reports a completed video, a custom analytics event is sent and the
 * car-select window grants a car point. The subscription is removed in OnDestroy, so the ads
 * controller stops calling this component once it is destroyed.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;

public class RewardedVideoController : MonoBehaviour {

     UnityAdsController _unityAdsController;
    public SelectCarWindowController SelectCarWindowController;
	
    void Start ()
    {
        // If no controller exists, no reward handler is attached and ShowRewardedVideo does
        // nothing beyond logging.
        _unityAdsController = FindObjectOfType<UnityAdsController>();

        
        if (_unityAdsController != null)
        {
            
            Debug.Log("### UNITY ADS CONTROLLER FOUND AND EVENTS ARE ADDED");
            _unityAdsController.OnRewardedVideoCompleted += ShowWindowAfterCompletedVideo;
            Debug.Log("### UNITY ADS CONTROLLER IS ACTIVE:" + _unityAdsController.isActiveAndEnabled);

        }
        else
        {
            Debug.Log("### COULD NOT FIND UNITY ADS CONTROLLER");
        }
	
	}

    public void ShowWindowAfterCompletedVideo()
    {
        var eventName = "RewardedVideoWatched";
        var eventData = new Dictionary<string, object>
    {
        { "RewardedVideoWatched", 0}
    };
        // The event name and its single data key are the same string, and the value sent is always
        // 0.
        UnityAnalytics.CustomEvent(eventName, eventData);
        SelectCarWindowController.ShowYouEarnedCarPointPanel();
    }
    public void ShowRewardedVideo()
    {
        Debug.Log("### REWARDED VIDEO BUTTON WAS CLICKED");
        if (_unityAdsController != null)
        {
            Debug.Log("### UNITY ADS CONTROLLER ISN'T NULL AND AD SHOULD SHOW");
            _unityAdsController.ShowRewardedVideo();
        }
    }

    void OnDestroy()
    {
        if (_unityAdsController != null)
        {
            _unityAdsController.OnRewardedVideoCompleted -= ShowWindowAfterCompletedVideo;
        }
    }
}
