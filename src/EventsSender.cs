/*
 * Keeps its game object alive across scene loads and passes Unity's OnLevelWasLoaded callback on
 * as an event with the loaded level index. The event is raised only when it has subscribers.
 */
using UnityEngine;

public class EventsSender : MonoBehaviour
{
    public event OnLevelWasLoadedDelegate OnLevelWasLoadedEvent;
    public delegate void OnLevelWasLoadedDelegate(int level);
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    void OnLevelWasLoaded(int level)
    {
        if (OnLevelWasLoadedEvent != null)
        {
            OnLevelWasLoadedEvent(level);
        }
    }
}
