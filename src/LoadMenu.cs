/*
 * Loads the Menu scene 0.4 seconds after this object starts.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour
{

    
	void Start () {
	    Invoke("LoadGarage", 0.4f);
	}
    private void LoadGarage()
    {
        Application.LoadLevel("Menu");
    }
}
