/*
 * On each left mouse click, spawns a copy of the rocket body at this object's position and
 * rotation, then launches it along its local forward axis.
 */
using UnityEngine;

public class RocketThrow : MonoBehaviour
{
    public Rigidbody rocket;
    public float throwPower;

    public RocketThrow()
    {
        throwPower = 10;
    }
    
    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Rigidbody rocketInstance = (Rigidbody) Instantiate(rocket, transform.position, transform.rotation);
            // Impulse applies throwPower at once, so a 1-mass rocket leaves at 10 units per second
            // by default.
            rocketInstance.AddForce(transform.TransformDirection(Vector3.forward * throwPower), ForceMode.Impulse);
        }
    }
}
