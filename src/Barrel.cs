/*
 * Blows up when a Rocket-tagged trigger enters, pushing nearby rigidbodies away, notifying them,
 * spawning an effect and removing itself.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
    public GameObject explosiveDynamics;
    public GameObject[] enemyComponent;
    private RaycastHit hit;
    public float explodeRange;

    public float radius = 10f;
    public float power = 10f;
    Ray ray;

    // Use this for initialization
    void Start ()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	}

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.CompareTag("Rocket"))
        {
            StartCoroutine("Explode");
            Debug.Log("barrel hit");
        }
    }
    void Explode()
    {
        Vector3 explosionPos = transform.position;
        // Gathers every collider within radius of the barrel's position; each one is pushed and
        // notified below.
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0F);

            hit.SendMessageUpwards("Exploded", SendMessageOptions.DontRequireReceiver);
        }
        // The effect takes the barrel's position and rotation, then the barrel is removed.
        Instantiate(explosiveDynamics, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
