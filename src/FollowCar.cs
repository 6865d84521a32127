using UnityEngine;

public class FollowCar : MonoBehaviour {

    public Transform Car;

	// Update is called once per frame
	void Update () {
        // Follows only x and z, always at height 100; rotation is not copied.
        transform.position = new Vector3(Car.position.x, 100, Car.position.z);

    }
}
