/*
 * A collectible car point that hides itself at start if its number was already collected. When an
 * object tagged "Car" enters its trigger, it adds a point, stores its number as collected, plays a
 * sound and destroys itself.
 */
using Assets.Scripts;
using UnityEngine;

public class CarPointTrigger : MonoBehaviour {

    [SerializeField]
    private int _carPointNumber;

    void Start() {
        if (PlayerInfoPrefs.GetWasCarPartCollected(_carPointNumber)) {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other) {
        if(other.tag == "Car")
        {
            RegisterEvent();
            Game.AudioController.PlayCarPointCollectedSound();
        }
    }
    public void RegisterEvent() {
        Game.GameController.AddCarPoint();
        // The flag is keyed only by _carPointNumber, so triggers sharing a number share one
        // collected state.
        PlayerInfoPrefs.SetWasPartCollected(_carPointNumber, true);
        Destroy(gameObject);
    }
}
