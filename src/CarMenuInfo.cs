/*
 * Holds a menu car's inspector data and reports it as locked while the stored car-point count is
 * below its threshold, e.g. 2 points against a threshold of 3 stays locked, while 3 points unlocks
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarMenuInfo : MonoBehaviour
{
    public int carPointToUnlock;
    public Sprite CarImage;
    public GameObject Collider;
    public CarType carType;

    public enum CarType
    {
        F1_1,
        F1_2,
        F1_3,
        F1_4,
        F1_5
    }

    public bool isLocked()
    {
        return Assets.Scripts.PlayerInfoPrefs.CarPointsCollected < carPointToUnlock;
    }

    public void Activate()
    {
        gameObject.SetActive(true);

    }
    public void Disactivate()
    {
        gameObject.SetActive(false);
    }

}
