/*
 * Shows the no-record window with this race's time beside the stored best; GameController calls it
 * only when a best time exists for the track.
 */
using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class NoRecordWindowController : MonoBehaviour
{
    public Text CurrentRaceTime;
    public Text BestRaceTime;

    public void Show(TimeSpan elapsedTime)
    {
        gameObject.SetActive(true);
        CurrentRaceTime.text = elapsedTime.ToRaceTimeString();
        BestRaceTime.text = PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString();
    }
}
