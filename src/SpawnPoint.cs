/*
 * Keeps a static enemy count that the host sets and the tests reset.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public static int enemyCount;
}
