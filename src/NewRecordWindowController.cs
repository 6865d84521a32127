/*
 * Shows the new-record window with the finishing time and, when a best time already exists for
 * this track, the previous one.
 */
using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class NewRecordWindowController : WindowController
{
    public Text NewRecordTime;
    public Text PrevoisRecordTime;

    public void Show(TimeSpan elapsedTime)
    {
        gameObject.SetActive(true);
        NewRecordTime.text = elapsedTime.ToRaceTimeString();
        if (PlayerInfoPrefs.WasCurrentTrackFinnished())
        {
            // GameController calls Show before saving the new time, so this still reads the old
            // record.
            PrevoisRecordTime.text = PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString();
        }
    }
}
