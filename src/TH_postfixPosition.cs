/*
 * Each frame places the suffix to the right of the rank text, scaling gaps by screen width over
 * 800.
 */
using UnityEngine;
using UnityEngine.UI;

public class TH_postfixPosition : MonoBehaviour {
	public Transform Rank;
	public float distance=1;
	public float startDistance = 1;


	void Update() {
		var xPos = Rank.position.x + startDistance*(2+Screen.width/800f) + distance  * (Screen.width/800f) * Rank.GetComponent<Text> ().text.Length;
		this.transform.position = new Vector3 (xPos, transform.position.y, 0);
	}

}
