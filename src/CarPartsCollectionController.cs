using Assets.Scripts;
using UnityEngine;

public class CarPartsCollectionController : MonoBehaviour {

    public int carPointsCollected;

    // Use this for initialization
    void Start () {
	    // Resets the stored total to zero every time this object starts.
	    PlayerInfoPrefs.CarPointsCollected = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Mirrors the stored total every frame so it can be seen on the component.
        carPointsCollected = PlayerInfoPrefs.CarPointsCollected;
	}
}
