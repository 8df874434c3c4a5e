/*
 * Steers a NavMesh agent toward the Treasure object, fires when within range, and dies with a puff
 * on rocket hit or explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemies : MonoBehaviour
{
    public float coolDown;
    public int attention, fire;
    private Transform treasureObject;
    private float enemyDistance;
    public int enemyMovementSpeed = 10;
    Renderer rend;
    NavMeshAgent agent;
    public Animator enemyAnime;
    public Transform spawnBullet;
    private Transform bu;
    public GameObject Puff;
    public GameObject bullet;

    // Use this for initialization
    void Start ()
    {
        rend = GetComponent<Renderer>();
        // Treasure is looked up once; if it is absent, the agent never gets a destination.
        if (GameObject.Find("Treasure") != null)
        {
            treasureObject = GameObject.Find("Treasure").transform;
        }
        
        agent = GetComponent<NavMeshAgent>();

    }
	
	// Update is called once per frame
	void Update ()
    {
        if(treasureObject != null)
        {
            enemyDistance = Vector3.Distance(transform.position, treasureObject.position);
            agent.SetDestination(treasureObject.position);
        }
        // GameManager.gameOver is static and shared; once it is set, each enemy switches to Idle
        // every frame.
        if(GameManager.gameOver)
        {
            enemyAnime.SetTrigger("Idle");
        }
        else
        {
            CheckStatus();
        }
        
    }
    void CheckStatus()
    {

        if (enemyDistance < attention)
        {
            
        }
        // enemyDistance starts at 0 and stays there without Treasure, so any positive fire range
        // triggers Fire.
        if (enemyDistance < fire)
        {
            enemyAnime.SetTrigger("Fire");
        }
    }

    public void StartShooting()
    {
        Instantiate(bullet, spawnBullet.position, spawnBullet.rotation);
        
    }
    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.CompareTag("Rocket"))
        {
            // A rocket hit lowers the shared enemy count but, unlike Exploded, does not add to the
            // score.
            SpawnPoint.enemyCount--;
            Instantiate(Puff, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    IEnumerator Exploded()
    {
        // Waits half a second before counting the kill, adding score and removing the enemy.
        yield return new WaitForSeconds(0.5f);
        SpawnPoint.enemyCount--;
        Instantiate(Puff, transform.position, Quaternion.identity);
        GameManager.gameScore++;
        Destroy(gameObject);
    }
}
