using UnityEngine;
using UnityEngine.UI;

public class TH_postfixPosition : MonoBehaviour {
	public Transform Rank;
	public float distance=1;
	public float startDistance = 1;


	void Update() {
		var xPos = Rank.position.x + startDistance*(2+Screen.width/800) + distance  * (Screen.width/800) * Rank.GetComponent<Text> ().text.Length;
		this.transform.position = new Vector3 (xPos, transform.position.y, 0);
	}

}
