/*
 * Activates checkpoints one at a time in array order: each non-final hit hides the current one and
 * shows the next, and the final one ends the race and disables this controller.
 */
using UnityEngine;
using System.Linq;

public class CheckPointsController : MonoBehaviour {

    public CheckPoint[] CheckPoints;
    int _currentCheckPointIndex = 0;

	// Use this for initialization
	void Start () {
       CheckPoints.First().gameObject.SetActive(true); 
	}
	
	public void RegisterCheckPoint (bool isFinalCheckPoint) {

        if (isFinalCheckPoint)
        {
            Game.GameController.RaceFinished();
            gameObject.SetActive(false);
            
        }
        else
        {
            CheckPoints[_currentCheckPointIndex].gameObject.SetActive(false);
            _currentCheckPointIndex++;
            // Reached only for non-final checkpoints, so the next index exists as long as the
            // array's last element is the one marked FinalCheckPoint.
            CheckPoints[_currentCheckPointIndex].gameObject.SetActive(true);

        }
   
        }
    }
