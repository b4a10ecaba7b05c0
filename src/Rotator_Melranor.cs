/*
 * Rotates the object about its local axes in FixedUpdate by rotateSpeed degrees for each flag that
 * is set; opposite flags, such as forward and back, cancel each other out.
 */
using UnityEngine;

public class Rotator_Melranor : MonoBehaviour
{
    public bool rotate_Forward;
    public bool rotate_Back;
    public bool rotate_Up;
    public bool rotate_Down;

    public float rotateSpeed = 2f;

    /// <summary>
    /// Speed is per physics step, not per second; with a 0.02 s fixed step, the default 2 degrees
    /// gives 100 degrees per second.
    /// </summary>
    void FixedUpdate()
    {

        if (rotate_Forward == true)
        {
            transform.Rotate(Vector3.forward * rotateSpeed);
        }

        if (rotate_Back == true)
        {
            transform.Rotate(Vector3.back * rotateSpeed);
        }

        if (rotate_Up == true)
        {
            transform.Rotate(Vector3.up * rotateSpeed);
        }

        if (rotate_Down == true)
        {
            transform.Rotate(Vector3.down * rotateSpeed);
        }
        
    }
}
