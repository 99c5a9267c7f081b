/*
 * Marks the player or ride as dead when either enters this trigger, counting one death and one try
 * for the current level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class KillZone : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if(collision.tag == "Player" || collision.tag == "Ride")
        {
            int sceneIndex = SceneManager.GetActiveScene().buildIndex;
            // Tries are indexed from scene 8, so this needs a level scene.
            LevelManager.levelTries[sceneIndex-8]++;
            DeathCountdown.isDead = true;
            LevelManager.deathCount++;

        }

	}
}
