/*
 * Each frame eases this transform toward a target's position, and optionally toward its y scale
 * and rotation, with steps proportional to the remaining gap so motion slows on approach.
 */
using UnityEngine;

public class SmoothMovement : MonoBehaviour {

    public Transform target;
    public bool scale = false;
    public bool rotate = false;

    public float Speed = 1f;
    public float scaleSpeed = 5f;
    public float rotateSpeed = 1f;

    void Update()
    {
        // Snaps once within 1 unit (squared distance 1); otherwise the step is
        // Speed*deltaTime*30*distance/10, e.g. Speed 1 at 60 fps and 20 units away gives 1/60*30*2
        // = 1 unit.
        if ((target.position - transform.position).sqrMagnitude > 1)
            transform.position = Vector3.MoveTowards(transform.position, target.position, ((Speed * Time.deltaTime) * 30)*((target.position - transform.position).magnitude/10));
        else transform.position = target.position;

        Scale(scale);
        Rotate(rotate);
    }

    private void Scale(bool Scale)
    {
        if (Scale == true)
        {
            // Changes x and y by the same amount, derived from the y gap only, and leaves z
            // unchanged.
            float scaleValue = scaleSpeed * Mathf.Abs(transform.localScale.y - target.localScale.y) * Time.deltaTime;

            if (transform.localScale.y < target.localScale.y)
                transform.localScale += new Vector3(scaleValue, scaleValue, 0);
            if (transform.localScale.y > target.localScale.y)
                transform.localScale -= new Vector3(scaleValue, scaleValue, 0);
        }
    }

    private void Rotate(bool Rotate)
    {
        if (Rotate == true)
        {
            // Compares the quaternions' z components rather than angles, then rotates about local
            // z by a number of degrees scaled by that difference.
            float rotationValue = rotateSpeed * Mathf.Abs(transform.rotation.z - target.rotation.z) * Time.deltaTime;
            if (transform.rotation.z < target.rotation.z)
                transform.Rotate(new Vector3(0, 0, rotationValue));
            if (transform.rotation.z > target.rotation.z)
                transform.Rotate(new Vector3(0, 0, -rotationValue));

        }
    }
}
