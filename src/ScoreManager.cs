/*
 * Resets score and distance at start, then each frame sets distance from PController.maxX and
 * raises maxDistance when distance passes it.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private bool countDistance = true;
    void Start()
    {
        LevelManager.score = 0;
        LevelManager.distance = 0;
    }

   
    void Update()
    {
        
        // The cast truncates toward zero, so 12.9 becomes 12.
        LevelManager.distance = (int)PController.maxX.x;
        if (LevelManager.distance > LevelManager.maxDistance)
        {
            LevelManager.maxDistance = LevelManager.distance;
        }
    }
}
