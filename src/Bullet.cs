/*
 * Moves forward a fixed step each frame, plays a random shot sound on spawn, and removes itself
 * after two seconds or on touching Treasure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed = 10.0f;
    public AudioClip[] BulletSounds;
    AudioSource AS;

    // Use this for initialization
    void Start ()
    {
        StartCoroutine("Destroy");
        AS = GetComponent<AudioSource>();
        AS.PlayOneShot(BulletSounds[Random.Range(0, BulletSounds.Length)]);
    }

    // Update is called once per frame
    void Update ()
    {
        // Speed is applied per frame, not per second, along the local forward axis.
        transform.Translate(Vector3.forward * speed);
	}

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.name == "Treasure")
        {
            Destroy(gameObject);
        }
    }
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);

    }
    
}
