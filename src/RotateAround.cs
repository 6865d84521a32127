using UnityEngine;

public class RotateAround : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		 // 90 degrees per second around the local up axis regardless of frame rate, so a full turn
		 // takes 4 seconds.
		 transform.Rotate(Vector3.up, Time.deltaTime * 90);
	 }
}
