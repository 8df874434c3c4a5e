/*
 * Forwards a fire request to the assigned Enemies component's StartShooting.
 */
using UnityEngine;

public class CallFire : MonoBehaviour
{
    public Enemies enemyScript;

    public void FireBullet()
    {
        enemyScript.StartShooting();
    }

}
