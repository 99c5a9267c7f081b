/*
 * Tests a level run in scene 8 and in levels 9 and 10. The run ends in the kill zone and Back
 * retries it. The tests also cover the controls and in-game menus, skipping a level, running out
 * of lives, and moving between levels by leaving the camera or touching trigger boxes. EnterLevel
 * loads a scene and runs one frame. Checks read static LevelManager and DeathCountdown state, HUD
 * text through Text, the stats file at statsPath, and Scene for the current index.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Play
{
    static GUIManager Hud => Object.FindObjectOfType<GUIManager>();
    static Transform Rider => Object.FindObjectOfType<PController>().transform;
    static Transform Mount => Object.FindObjectOfType<PlayerPlatformerController>().transform;

    static void EnterLevel(int index)
    {
        SceneManager.LoadScene(index);
        Host.Frame();
    }

    [Fact]
    public void KillZoneEndsTheRunAndBackRetries()
    {
        Boot();
        EnterLevel(8);
        Assert.Equal("1-1 || Tries: 0", Text("levelIndexText"));
        Assert.Equal("Lives:5", Text("lifeText"));
        // maxX and score are set before the fall. The test expects 95 as both the total and the
        // high score.
        PController.maxX = new Vector3(40.5f, 0);
        LevelManager.score = 15;
        // Dropping the rider to y -2 puts it in the kill zone.
        Rider.position = new Vector3(12, -2);
        Host.Frame();
        Assert.True(DeathCountdown.isDead);
        Assert.Equal((1, 1), (LevelManager.deathCount, LevelManager.levelTries[0]));
        Assert.NotNull(GameObject.Find("gameOverPanel"));
        Assert.Equal(("95", "95", 0f), (Text("totalScoreValue"), Text("hiScoreValue"), Time.timeScale));
        // While dead, time is stopped, so five frames must leave the mount where it was.
        Vector3 mountAt = Mount.position;
        Host.Frame(5);
        Assert.Equal(mountAt, Mount.position);

        // Back must vibrate, count a second death and try, restore time, clear isDead and write
        // two deaths to the stats file.
        Assert.Contains("Vibrate", Log(Hud.Back));
        Assert.Equal((2, 2, 1f, false), (LevelManager.deathCount, LevelManager.levelTries[0], Time.timeScale, DeathCountdown.isDead));
        Assert.Contains("\"deaths\":2", File.ReadAllText(statsPath));
        Host.Frame();
        Assert.Equal("1-1 || Tries: 2", Text("levelIndexText"));
        Assert.Equal(0, Rider.position.x);

        // isDead is set again so Back has a dead run to act on. Vibration is switched back on so
        // later tests start with it.
        GUIManager.vibrationOff = true;
        DeathCountdown.isDead = true;
        Assert.DoesNotContain("Vibrate", Log(Hud.Back));
        GUIManager.vibrationOff = false;
    }

    [Fact]
    public void ControlsMenuSkipsAndNoLives()
    {
        Host.AddScene(9, Scenes.Level);
        Boot();
        EnterLevel(8);
        // SetClassic sets controls to 1 and shows only the classic controls, and SetNew sets it
        // back to 0.
        Hud.SetClassic();
        Assert.Equal(1, LevelManager.controls);
        Assert.Null(GameObject.Find("newControls"));
        Assert.NotNull(GameObject.Find("classicControls"));
        Hud.SetNew();
        Assert.Equal(0, LevelManager.controls);
        Assert.NotNull(GameObject.Find("newControls"));
        // The menu stops time, and Back resumes it without leaving scene 8 or opening the
        // game-over panel.
        Hud.OpenInGameMenu();
        Assert.Equal(0f, Time.timeScale);
        Hud.Back();
        Assert.Equal((1f, 8), (Time.timeScale, Scene));
        Assert.Null(GameObject.Find("gameOverPanel"));

        var levels = Object.FindObjectOfType<LevelManager>();
        // With the starting state the skip stays in scene 8. With two skips and level 9 already
        // unlocked it still stays and spends none. Only with level 8 as the last unlocked does it
        // open 9 and spend one.
        levels.SkipLevel();
        Assert.Equal(8, Scene);
        LevelManager.skips = 2;
        LevelManager.lastUnlockedLevelIndex = 9;
        levels.SkipLevel();
        Assert.Equal((8, 2), (Scene, LevelManager.skips));
        LevelManager.lastUnlockedLevelIndex = 8;
        levels.SkipLevel();
        Assert.Equal((9, 1), (Scene, LevelManager.skips));

        Host.Frame();
        // At zero lives the retry button must be gone, the game-over panel shown and time stopped.
        // MainMenu then opens scene 1 and writes zero lives.
        LevelManager.lifeCount = 0;
        Host.Frame();
        Assert.Null(GameObject.Find("retryButton"));
        Assert.NotNull(GameObject.Find("gameOverPanel"));
        Assert.Equal(0f, Time.timeScale);
        levels.MainMenu();
        Assert.Equal(1, Scene);
        Assert.Contains("\"lives\":0", File.ReadAllText(statsPath));
    }

    [Fact]
    public void LeavingTheCameraOpensTheNextOrPreviousLevelAndTheLastGoesToTheMenu()
    {
        Host.AddScene(9, Scenes.Level);
        Host.AddScene(10, Scenes.Level);
        Boot();
        EnterLevel(8);
        // Entering level 8 records it both as the last scene and as the last unlocked level.
        Assert.Equal((8, 8), (LevelManager.lastSceneIndex, LevelManager.lastUnlockedLevelIndex));
        // x 29 keeps the level and x 31 leaves it, so the exit edge lies between them.
        Mount.position = new Vector3(29, 0.51f);
        Host.Frame();
        Assert.Equal(8, Scene);
        Mount.position = new Vector3(31, 0.51f);
        Host.Frame(2);
        Assert.Equal((9, 9, 9), (Scene, LevelManager.lastSceneIndex, LevelManager.lastUnlockedLevelIndex));
        Assert.Equal(0, Rider.position.x);

        // Leaving left goes back to 8, places the rider at x 28 and keeps 9 unlocked.
        Mount.position = new Vector3(-11, 0.51f);
        Host.Frame(2);
        Assert.Equal((8, 9), (Scene, LevelManager.lastUnlockedLevelIndex));
        Assert.Equal(28, Rider.position.x);

        // Level 10 is the last registered, so leaving it right must open the menu scene 1.
        EnterLevel(10);
        Mount.position = new Vector3(31, 0.51f);
        Host.Frame(2);
        Assert.Equal((1, 10), (Scene, LevelManager.lastUnlockedLevelIndex));
    }

    /// <summary>
    /// The win box is at (-5, 3), the next box at (5, 5) and the previous box at (-5, 8).
    /// </summary>
    static void LevelWithTriggers()
    {
        Scenes.Level();
        Scenes.Box("LevelWon", new Vector3(-5, 3), Vector2.one, true).AddComponent<LevelWon>().winCanvas = new GameObject("WinCanvas");
        Scenes.Box("Next", new Vector3(5, 5), Vector2.one, true).AddComponent<LoadNextLevel>();
        Scenes.Box("Previous", new Vector3(-5, 8), Vector2.one, true).AddComponent<LoadPreviousLevel>();
    }

    [Fact]
    public void TutorialCameraStepsAndLevelTriggers()
    {
        Host.AddScene(9, LevelWithTriggers);
        Host.AddScene(10, Scenes.Level);
        Boot();
        EnterLevel(9);
        // With the tutorial flag, x 31 must step the camera to x 60 and keep scene 9.
        Object.FindObjectOfType<CameraTutorial>().isTutorial = true;
        Mount.position = new Vector3(31, 0.51f);
        Host.Frame();
        Assert.Equal((9, 60f), (Scene, Object.FindObjectOfType<Camera>().transform.position.x));

        Assert.Null(GameObject.Find("WinCanvas"));
        // Only the mount touching the win box opens the win canvas, not the rider alone.
        Rider.position = new Vector3(-5, 3);
        Host.Frame();
        Assert.Null(GameObject.Find("WinCanvas"));
        Mount.position = new Vector3(-5, 3);
        Host.Frame();
        Assert.NotNull(GameObject.Find("WinCanvas"));

        Rider.position = new Vector3(5, 5);
        Host.Frame();
        Assert.Equal(10, Scene);
        EnterLevel(9);
        Rider.position = new Vector3(-5, 8);
        Host.Frame();
        Assert.Equal(8, Scene);
    }
}
