using UnityEngine;

/// <summary>
/// RCC Distance counter.
/// Contains the distance in meters and counts the distance that the car has driven.
/// </summary>

public class DistanceCounter : MonoBehaviour {

public float distance;	// Distance value in meters.
public RCCCarControllerV2 carController;	// RC Controller.

void Update (){
		
	// Counting the distance.
    distance += (carController.speed * 0.278f * Time.deltaTime);
}

}
