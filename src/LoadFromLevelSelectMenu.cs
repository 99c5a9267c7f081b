/*
 * Handles the level-select buttons. Each button gets a target scene of the current build index
 * plus levelNumber. Continue reloads the last played level only when that scene is 8 or higher.
 * LoadLevelSelectMenu opens scene 7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadFromLevelSelectMenu : MonoBehaviour {

    Scene currentScene;
    public int levelNumber;
    int targetLevelIndex;

	// Use this for initialization
	void Start ()
    {
        currentScene = SceneManager.GetActiveScene();
        // Example: a menu in scene 7 with levelNumber 3 targets scene 10.
        targetLevelIndex = currentScene.buildIndex + levelNumber;
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void LoadLevelSelectMenu()
    {
        SceneManager.LoadScene(7);
    }

    public void LoadTargetScene()
    {
        Debug.Log(targetLevelIndex);
          LevelManager.leftSpawn = true;
        UnityEngine.Physics2D.defaultContactOffset = 0.01f;
        SceneManager.LoadScene(targetLevelIndex);
    }

    public void Continue()
    {
        LevelManager.leftSpawn = true;
        UnityEngine.Physics2D.defaultContactOffset = 0.01f;
        Debug.Log(LevelManager.lastSceneIndex);
        if (LevelManager.lastSceneIndex >= 8)
        {
            SceneManager.LoadScene(LevelManager.lastSceneIndex);
        }
    }
}
