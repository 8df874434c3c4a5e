using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplodeAction : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Waits one second, then destroys this object; named to match the message Barrel sends.
    /// </summary>
    IEnumerator Exploded()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
