using UnityEngine;

/// <summary>
/// Holds the death flag that the kill triggers set and the game over screen reads.
/// </summary>
public class DeathCountdown : MonoBehaviour
{
    public static bool isDead;
}
