/*
 * Static helpers for moving between scenes by build index, which first reset shared static
 * gameplay state. Static fields on other classes keep their values across scene loads, so each
 * loader clears DeathCountdown.isDead and PController.maxX.x before calling
 * SceneManager.LoadScene. The next and previous loaders work from the active scene's build index
 * and also set Physics2D.defaultContactOffset back to 0.01. MainMenu and RetryStatic go through
 * Recorder, which saves a PlayerStats entry and then resets a wider set of flags and counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class StaticLoader
{

    public static Scene scene;
    static int sceneIndex;
    static void OnEnable()
    {
        scene = SceneManager.GetActiveScene();
        sceneIndex = scene.buildIndex;
    }

    static void Awake()
    {

    }
    static IEnumerator Start()
    {
        if (sceneIndex == 0)
        {
            yield return new WaitForSeconds(3);
            SceneManager.LoadScene(1);
        }

    }





    /// <summary>
    /// Always loads build index 2, whichever scene is active.
    /// </summary>
    public static void LoadLevel()
    {
        DeathCountdown.isDead = false;
        PController.maxX.x = 0;
        SceneManager.LoadScene(2);
    }
    public static void LoadLevel(int levelIndex)
    {
        DeathCountdown.isDead = false;
        PController.maxX.x = 0;
        SceneManager.LoadScene(levelIndex);
    }
    /// <summary>
    /// Adds one to the active scene's build index, so from index 3 it loads 4.
    /// </summary>
    public static void LoadNextLevel()
    {
        DeathCountdown.isDead = false;
        int nextScene;
        nextScene = SceneManager.GetActiveScene().buildIndex;
        Physics2D.defaultContactOffset = 0.01f;
        PController.maxX.x = 0;
        SceneManager.LoadScene(nextScene + 1);
    }
    /// <summary>
    /// Subtracts one from the active scene's build index, so from index 3 it loads 2.
    /// </summary>
    public static void LoadPreviousLevel()
    {
        DeathCountdown.isDead = false;
        int prevScene;
        prevScene = SceneManager.GetActiveScene().buildIndex;
        Physics2D.defaultContactOffset = 0.01f;
        PController.maxX.x = 0;
        SceneManager.LoadScene(prevScene - 1);
    }

    /// <summary>
    /// Saves stats and clears state through Recorder before loading build index 1.
    /// </summary>
    public static void MainMenu()
    {
        Recorder();

        SceneManager.LoadScene(1);
    }
    /// <summary>
    /// The stat entry is saved before any of the resets below. PlayerStats is created with its
    /// parameterless constructor.
    /// </summary>
    public static void Recorder()
    {
        PlayerStats ps = new PlayerStats();
        SaveStat.AddPlayerStat(ps);

        PController.maxX.x = 0;
        LevelManager.levelStart = true;
        HorizontalCompensator.playerFatCounter = 0;
        HorizontalCompensator.rideFatCounter = 0;
        Physics2D.defaultContactOffset = 0.01f;
        DeathCountdown.isDead = false;
        MovingPlatform2.playerCanJumpPlatform = false;
        MovingPlatform2.playerOnAFuckinPlatform = false;
        MovingPlatform2.rideCanJumpPlatform = false;
        MovingPlatform2.rideOnAFuckinPlatform = false;
    }
    /// <summary>
    /// Reloads the active scene by its own build index. Going through Recorder means a retry also
    /// saves a stat entry.
    /// </summary>
    public static void RetryStatic()
    {
        Recorder();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);


    }
}
