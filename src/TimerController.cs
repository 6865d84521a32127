/*
 * Runs the pre-race countdown and then times the race from Unity's game clock. Start schedules
 * CountDown every second from the first second. The countdown shows 3, 2, 1, calls RaceStarted
 * while showing START!, and one tick later begins timing and cancels itself. Update then shows the
 * elapsed time every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour {

    public Text StartCountDownText;
    public Text MinutesOnScreen;
    public Text SecondsOnScreen;
    public Text MiliSecondsOnScreen;
    public GameObject TimeOnScreen;

    private TimeSpan _currentRaceTime;
    private float _raceTimeMinutes;
    private float _raceTimeSeconds;
    private float _raceTimeMiliseconds;
    private TimeSpan startTime;
    public TimeSpan ellapsedTime;

    private int _countDownNumber = 3;

    public bool CountingRaceTime = false;

    void Start() {
        InvokeRepeating("CountDown", 1, 1);
    }
    void Update() {
        if(CountingRaceTime)
        {
            var timeNow = TimeSpan.FromSeconds(Time.time);
            // Time.time counts seconds since the game started, e.g. a start of 5.0 and a now of
            // 72.5 give 1:07.5.
            ellapsedTime = timeNow - startTime;
            DisplayTime(ellapsedTime);             
        }
    }

    /// <summary>
    /// Ticks at 1, 2 and 3 seconds show 3, 2, 1. At 4 seconds the count reaches -1 and START!
    /// replaces "0". At 5 seconds it reaches -2, and timing starts.
    /// </summary>
    public void CountDown()
    {
        StartCountDownText.text = _countDownNumber.ToString();
        _countDownNumber--;

        if(_countDownNumber == -1)
        {
            StartCountDownText.text = "START!";
            Game.GameController.RaceStarted();
        }
        if (_countDownNumber == -2)
        {
            StartCountDownText.enabled = false;
            StartCountingRaceTime();
            CancelInvoke("CountDown");
        }
    }

    public TimeSpan GetTime()
    {
        _currentRaceTime = new TimeSpan(0, 0, (int)_raceTimeMinutes,(int) _raceTimeSeconds, (int) _raceTimeMiliseconds);
            return _currentRaceTime;
    }

    
    private void StartCountingRaceTime() {
        startTime = TimeSpan.FromSeconds(Time.time);
        TimeOnScreen.SetActive(true);
        CountingRaceTime = true;
        
    }
    
    private void DisplayTime(TimeSpan time)
    {
        MinutesOnScreen.text = time.Minutes.ToString("D2");
        SecondsOnScreen.text = time.Seconds.ToString("D2");
        MiliSecondsOnScreen.text = time.Milliseconds.ToString("D2");
    }
}
