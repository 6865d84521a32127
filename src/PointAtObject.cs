using UnityEngine;

public class PointAtObject : MonoBehaviour {
    public Transform target;
    public Transform CarPossition;
    // Update is called once per frame
    void Update() {
        // Aims from last frame's position, then moves to 3 units above the car.
        transform.LookAt(target.transform.position);
        transform.position = CarPossition.position + (Vector3.up * 3);
    }
}
