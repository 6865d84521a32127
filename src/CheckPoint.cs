/*
 * Forwards any trigger entry by a collider tagged "Car" to the controller, passing whether this
 * checkpoint is the final one.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    public bool FinalCheckPoint;
    public CheckPointsController CheckPointsController;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Car")
        {
            CheckPointsController.RegisterCheckPoint(FinalCheckPoint);
        }
    }
}
