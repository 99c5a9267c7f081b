/*
 * Checks that loading scene 0 creates the stats file with new-player values and that a later boot
 * reads back what was saved. The first test saves through MainMenu, resets the host and zeroes the
 * statics, so only the file can restore them. The second test shows that an empty file starts a
 * new player.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SavedProgressTests : Play
{
    [Fact]
    public void FirstBootMakesANewPlayerAndTheNextBootReadsWhatWasSaved()
    {
        // Zeroed first, so reading 5 afterwards shows the new-player values were applied.
        LevelManager.lifeCount = 0;
        SceneManager.LoadScene(0);
        Assert.True(File.Exists(statsPath));
        Assert.Equal(5, LevelManager.lifeCount);
        Assert.Equal(8, LevelManager.lastUnlockedLevelIndex);
        Assert.Equal(new int[36], LevelManager.levelTries);
        Assert.Equal(new int[72], LevelManager.collectibleStatus);
        // Scene 0 holds for 24 frames and has moved to scene 1 by frame 26.
        Host.Frame(24);
        Assert.Equal(0, Scene);
        Host.Frame(2);
        Assert.Equal(1, Scene);

        LevelManager.deathCount = 7;
        LevelManager.levelTries[1] = 4;
        LevelManager.lastUnlockedLevelIndex = 10;
        LevelManager.lastSceneIndex = 9;
        LevelManager.lifeCount = 3;
        LevelManager.skips = 2;
        LevelManager.maxTotalScore = 95;
        LevelManager.controls = 1;
        SoundOnOff.musicOff = true;
        Object.FindObjectOfType<LevelManager>().MainMenu();
        Host.Reset();
        LevelManager.deathCount = LevelManager.lifeCount = LevelManager.skips = LevelManager.maxTotalScore = LevelManager.controls = 0;
        SoundOnOff.musicOff = false;

        // Host.Reset cleared the registered scenes, so they must be registered again before scene
        // 0 can load.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Assert.Equal((7, 4, 10, 9, 3, 2, 95, 1, true), (LevelManager.deathCount, LevelManager.levelTries[1], LevelManager.lastUnlockedLevelIndex,
            LevelManager.lastSceneIndex, LevelManager.lifeCount, LevelManager.skips, LevelManager.maxTotalScore, LevelManager.controls, SoundOnOff.musicOff));
    }

    [Fact]
    public void AnEmptyStatsFileStartsANewPlayer()
    {
        // The 7 set before the load must come back as 0, so the empty file is treated as no save.
        File.WriteAllText(statsPath, "");
        LevelManager.deathCount = 7;
        SceneManager.LoadScene(0);
        Assert.Equal(0, LevelManager.deathCount);
        Assert.Equal(5, LevelManager.lifeCount);
    }
}
