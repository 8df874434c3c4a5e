/*
 * Keeps a static game-over flag and score that scripts and tests share.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool gameOver;
    public static int gameScore;
}
