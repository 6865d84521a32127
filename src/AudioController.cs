/*
 * Plays the point-collected or car-unlocked clip through one shared AudioSource, replacing its
 * clip each time so a new sound cuts off the previous one.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
    public AudioSource AudioScource;
	
    [SerializeField]
    AudioClip CarPointCollectedSound;

    [SerializeField]
    AudioClip CarUnlockedSound;

    // Use this for initialization
	void Start () {
        // Keeps these sounds audible while GameController mutes AudioListener.volume for the
        // car-unlocked window.
        AudioScource.ignoreListenerVolume = true;
    }
	
    public void PlayCarPointCollectedSound()
    {
        AudioScource.clip = CarPointCollectedSound;
        AudioScource.Play();
    }

    public void PlayCarUnlockedSound()
    {
        AudioScource.clip = CarUnlockedSound;
        AudioScource.Play();
    }
}
