// Stand-in for the Realistic Car Controller asset (RCCCarControllerV2, RCCCarCamera, RCCUIController).
// The car physics are not rebuilt: components with the fields the game sets and reads.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float engineTorque;
    public bool mobileController;
    public bool useAccelerometerForSteer;
    public float speed;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCUIController : MonoBehaviour
{
    public float input;
}
