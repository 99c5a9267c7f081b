/*
 * Tests the menus. The main menu shows run statistics and a lives panel. Sound, music and sfx
 * switches must survive a restart. Jump sounds must stay muted while sfx or sound is off. Scene 7,
 * built by LevelSelect, has chapter pages, lock panels and load buttons. Each test boots first and
 * drives the components' public methods directly, then checks objects by name, static flags and
 * the current Scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuShowsTriesAverageScoresAndLives()
    {
        Boot();
        // The statistics are written straight into LevelManager statics, and one frame must show
        // them as menu text.
        LevelManager.deathCount = 9;
        LevelManager.lastUnlockedLevelIndex = 11;
        (LevelManager.distance, LevelManager.maxScore, LevelManager.maxTotalScore, LevelManager.maxDistance, LevelManager.score) = (12, 30, 95, 40, 7);
        Host.Frame();
        Assert.Equal("Total Tries: 9", Text("Deaths"));
        // 9 tries give an average of 2.25, which is 9 / 4.
        Assert.Equal("Average: 2.25", Text("Average"));
        Assert.Equal(new[] { "12", "30", "95", "40", "7" }, new[] { Text("Distance"), Text("BestScore"), Text("BestTotal"), Text("BestDistance"), Text("Score") });

        // Below five lives the lives panel shows. At five it hides, and LivesCountdown reads "5
        // Lives".
        LevelManager.lifeCount = 3;
        Host.Frame();
        Assert.Equal("3 Lives", Text("LivesText"));
        Assert.NotNull(GameObject.Find("LivesPanel"));
        LevelManager.lifeCount = 5;
        Host.Frame();
        Assert.Equal("5 Lives", Text("LivesCountdown"));
        Assert.Null(GameObject.Find("LivesPanel"));
    }

    [Fact]
    public void SoundButtonsFlipTheSwitchesWhichAreSavedAndAppliedAtTheNextStart()
    {
        Boot();
        GameObject boot = Object.FindObjectOfType<Singleton>().gameObject;
        var buttons = Object.FindObjectOfType<SoundOnOff>();
        // With music, sound and sfx off, the boot object's source and listener are disabled. A
        // second MusicOff turns the music back on.
        buttons.MusicOff();
        buttons.SoundOff();
        buttons.SfxOff();
        Assert.False(boot.GetComponent<AudioSource>().enabled);
        Assert.False(boot.GetComponent<AudioListener>().enabled);
        Assert.True(SoundOnOff.sfxOff);
        buttons.MusicOff();
        Assert.True(boot.GetComponent<AudioSource>().enabled);
        Assert.False(SoundOnOff.musicOff);
        Object.FindObjectOfType<LevelManager>().MainMenu();

        // The host is reset and the scenes registered again to simulate a new start. soundOff and
        // sfxOff are cleared by hand, so only saved state can bring them back.
        Host.Reset();
        SoundOnOff.soundOff = SoundOnOff.sfxOff = false;
        Scenes.Register();
        Boot();
        boot = Object.FindObjectOfType<Singleton>().gameObject;
        Assert.False(boot.GetComponent<AudioListener>().enabled);
        Assert.True(boot.GetComponent<AudioSource>().enabled);
        Assert.True(SoundOnOff.sfxOff);
    }

    [Fact]
    public void JumpSoundsStayQuietWhileSfxOrSoundIsOff()
    {
        Boot();
        SceneManager.LoadScene(8);
        AudioSource sound = Object.FindObjectOfType<PController>().GetComponent<AudioSource>();
        Host.Frame(2);
        // A jump with sfx off and then one with sound off must each play nothing. The third jump,
        // with both back on, plays exactly one.
        SoundOnOff.sfxOff = true;
        Jump();
        SoundOnOff.sfxOff = false;
        SoundOnOff.soundOff = true;
        Jump();
        Assert.Equal(0, sound.oneShotsPlayed);
        SoundOnOff.soundOff = false;
        Jump();
        Assert.Equal(1, sound.oneShotsPlayed);
    }

    /// <summary>
    /// Press, run one frame, release, and then run 80 frames before the next press.
    /// </summary>
    static void Jump()
    {
        Input.SetButton("Jump", true);
        Host.Frame();
        Input.SetButton("Jump", false);
        Host.Frame(80);
    }

    /// <summary>Scene 7: three chapter pages, four lock panels, and a button for the first level.</summary>
    static void LevelSelect()
    {
        var sorter = new GameObject("Sorter").AddComponent<LevelSelectMenuSorter>();
        sorter.canvasList = new List<Canvas>();
        sorter.panelList = new List<Canvas>();
        // Three chapter pages, each with its own panel.
        for (int i = 0; i < 3; i++)
        {
            sorter.canvasList.Add(new GameObject("Page" + i).AddComponent<Canvas>());
            sorter.panelList.Add(new GameObject("Panel" + i).AddComponent<Canvas>());
        }
        sorter.nextButton = new GameObject("Next");
        sorter.previousButton = new GameObject("Previous");
        sorter.chaperTitle = Scenes.Text("Chapter");
        var locks = new GameObject("Locks").AddComponent<LockPanelDeactivator>();
        // Four lock panels at alpha 0.8. With the starting state only the first is cleared. After
        // unlocking up to index 10, the first three are cleared and no longer catch raycasts.
        locks.lockPanels = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            locks.lockPanels[i] = new GameObject("Lock" + i);
            locks.lockPanels[i].AddComponent<Image>().color = new Color(0, 0, 0, 0.8f);
        }
        // This button loads level 1.
        new GameObject("Level1").AddComponent<LoadFromLevelSelectMenu>().levelNumber = 1;
    }

    [Fact]
    public void LevelSelectPagesLocksAndButtons()
    {
        Host.AddScene(7, LevelSelect);
        Boot();
        SceneManager.LoadScene(7);
        Host.Frame();
        Assert.Equal(new[] { 0f, 0.8f, 0.8f, 0.8f }, System.Array.ConvertAll(Object.FindObjectsOfType<Image>(), l => l.color.a));
        LevelManager.lastUnlockedLevelIndex = 10;
        SceneManager.LoadScene(7);
        Host.Frame();
        var sorter = Object.FindObjectOfType<LevelSelectMenuSorter>();
        // The first chapter shows with Previous hidden and Next shown.
        Assert.Equal("1", Text("Chapter"));
        Assert.Null(GameObject.Find("Previous"));
        Assert.NotNull(GameObject.Find("Next"));

        // Selecting the next page raises its canvas to sortingOrder 100 and its panel to 110.
        // ReturnOriginal puts both back to 0.
        sorter.SelectNextCanvas();
        Assert.Equal("2", Text("Chapter"));
        Assert.Equal((100, 110), (sorter.canvasList[1].sortingOrder, sorter.panelList[1].sortingOrder));
        Assert.NotNull(GameObject.Find("Previous"));
        sorter.ReturnOriginal();
        Assert.Equal((0, 0), (sorter.canvasList[1].sortingOrder, sorter.panelList[1].sortingOrder));
        // On the third page Next is hidden, and going back shows it again.
        sorter.SelectNextCanvas();
        Assert.Null(GameObject.Find("Next"));
        sorter.SelectPreviousCanvas();
        Assert.Equal("2", Text("Chapter"));
        Assert.NotNull(GameObject.Find("Next"));

        Image[] locks = Object.FindObjectsOfType<Image>();
        Assert.Equal(new[] { 0f, 0f, 0f, 0.8f }, System.Array.ConvertAll(locks, l => l.color.a));
        Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(locks, l => l.raycastTarget));

        var button = Object.FindObjectOfType<LoadFromLevelSelectMenu>();
        // With lastSceneIndex 0, Continue stays in scene 7, and LoadTargetScene opens level 1 as
        // scene 8. After playing it, Continue from the main menu returns to 8.
        LevelManager.lastSceneIndex = 0;
        button.Continue();
        Assert.Equal(7, Scene);
        button.LoadTargetScene();
        Assert.Equal(8, Scene);
        Host.Frame();
        Object.FindObjectOfType<LevelManager>().MainMenu();
        Object.FindObjectOfType<LoadFromLevelSelectMenu>().Continue();
        Assert.Equal(8, Scene);
        // LoadLevelSelectMenu opens scene 7.
        new GameObject("LevelSelect").AddComponent<LoadFromLevelSelectMenu>().LoadLevelSelectMenu();
        Assert.Equal(7, Scene);
    }
}
