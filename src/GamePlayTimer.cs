/*
 * Measures time since this component started using Time.time, and on request sends it in seconds
 * as an analytics event named after the game mode plus " PLAYTIME".
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class GamePlayTimer : MonoBehaviour
{
    private TimeSpan startTime;
    public TimeSpan ellapsedTime;

    void Start()
    {
        // Time.time is scaled, so stretches paused with timeScale zero are not counted.
        startTime = TimeSpan.FromSeconds(Time.time);
    }

    void Update()
    {
        var currentTime = TimeSpan.FromSeconds(Time.time);

        // Refreshed only in Update, so RegisterPlayTime reports the value from the last frame.
        ellapsedTime = (currentTime - startTime);
    }

    public void RegisterPlayTime()
    {
        var name = PlayerInfoPrefs.GameMode + " PLAYTIME";
        UnityAnalytics.CustomEvent(name,
            new Dictionary<string, object>
            {
                {PlayerInfoPrefs.GameMode + " PLAYTIME", ellapsedTime.TotalSeconds}
            });
    }

}
