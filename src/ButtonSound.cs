/*
 * Plays this object's AudioSource whenever the Button on the same GameObject is clicked, so both
 * components must be present.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    private AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();

        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => PlaySound());
    }

    void PlaySound()
    {
        _audioSource.Play();
    }
}
