/*
 * Tests the endless modes in two parts. First, the four LevelManager load methods must keep a
 * higher score as the best, clear the run and open their own scene. Second, a built mode scene is
 * checked for how LevelGenerator lays sections out by width, how CameraStationary steps between
 * them, where the front and back limiters end up and whether the collector removes what touches
 * it. Mode builds that scene and is registered as scene 2 or 3 before Boot, so the load call under
 * test opens it. ActiveWidths reads the sections back as sorted widths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class EndlessTests : Play
{
    /// <summary>
    /// Section tags in index order. ActiveWidths maps tag index i to a width of 10 * (i + 1), so
    /// Ten is 10 and Forty is 40.
    /// </summary>
    static readonly string[] widths = { "Ten", "Twenty", "Thirty", "Forty" };

    /// <summary>A mode scene: the pair on a long floor, the generator and its sections, the stationary
    /// camera, the limiters and the collector.</summary>
    static void Mode(bool normal)
    {
        // The ground runs from x -20 to 380 with its top at y 0, so the mount stays on it while
        // the tests move it well ahead.
        Scenes.Box("Ground", new Vector3(180, -0.5f), new Vector2(400, 1)).layer = Scenes.Ground;
        (PController rider, PlayerPlatformerController mount) = Scenes.Pair(new Vector3(0, 1.51f));
        // The flag picks the mode: the normal test expects five sections at x 0 to 40, and the
        // other mode lays sections by width.
        var generator = new GameObject("Generator").AddComponent<LevelGenerator>();
        generator.normalMode = normal;
        var sections = new List<GameObject>();
        // Sixteen templates with tags cycling through widths, so i = 5 gets Twenty. They are made
        // inactive, and FindObjectsOfType in ActiveWidths skips inactive objects, so the templates
        // themselves are never counted.
        for (int i = 0; i < 16; i++)
        {
            sections.Add(new GameObject("Section") { tag = widths[i % 4] });
            sections[i].SetActive(false);
        }
        Host.Set(generator, "easyPlatforms", sections);
        // A trigger box ten wide and fifty tall. The test later expects its collider width to
        // match the length of the section the camera shows.
        GameObject camera = Scenes.Box("Camera", new Vector3(0, 0, -10), new Vector2(10, 50), true);
        camera.AddComponent<Camera>();
        var stationary = camera.AddComponent<CameraStationary>();
        stationary.generator = generator;
        stationary.ridePosition = mount.transform;
        new GameObject("Front").AddComponent<FrontMoveLimiter>();
        // The back limiter starts at x -50. The test expects it to end one horizontal view extent
        // behind the camera.
        new GameObject("Back").AddComponent<BackMoveLimiter>().transform.position = new Vector3(-50, 0);
        // The collector sits at x -70 as a trigger with a body. A Junk box dropped at this spot
        // must be gone after one frame.
        GameObject collector = Scenes.Box("Collector", new Vector3(-70, 0), new Vector2(1, 50), true);
        collector.AddComponent<Rigidbody2D>();
        Host.Set(collector.AddComponent<GarbageCollector>(), "mycam", camera.GetComponent<Camera>());
        new GameObject("Distance").AddComponent<ScoreManager>();
    }

    /// <summary>
    /// Sorted ascending so that comparisons ignore scene order. An unknown tag gives IndexOf -1 and
    /// therefore a width of 0.
    /// </summary>
    static int[] ActiveWidths() =>
        Object.FindObjectsOfType<Transform>().Where(t => t.name == "Section").Select(t => 10 * (Array.IndexOf(widths, t.tag) + 1)).OrderBy(w => w).ToArray();

    [Fact]
    public void ModesKeepTheBestScoreAndOpenTheirScenes()
    {
        Boot();
        var levels = Object.FindObjectOfType<LevelManager>();
        // Each load method is paired with the scene index it must open.
        foreach ((Action load, int scene) in new (Action, int)[] { (levels.LoadLevel, 2), (levels.LoadLevelExpert, 3), (levels.LoadLevelHardcore, 6), (levels.LoadLevelRMK1, 5) })
        {
            // The score is set one above the stored best, so each load must carry it into
            // maxScore. isDead is set so each load has to clear it.
            int best = LevelManager.score = LevelManager.maxScore + 1;
            DeathCountdown.isDead = true;
            load();
            Assert.Equal((scene, best, 0, false), (Scene, LevelManager.maxScore, LevelManager.score, DeathCountdown.isDead));
        }
        // A score of 1 is below the best kept so far, so maxScore must not drop to it.
        LevelManager.score = 1;
        levels.LoadLevel();
        Assert.NotEqual(1, LevelManager.maxScore);
    }

    [Fact]
    public void NormalModeActivatesFiveSections()
    {
        Host.AddScene(2, () => Mode(true));
        Boot();
        Object.FindObjectOfType<LevelManager>().LoadLevel();
        var generator = Object.FindObjectOfType<LevelGenerator>();
        Assert.Equal(5, ActiveWidths().Length);
        // Normal mode places its five sections in steps of 10, starting at x 0.
        Assert.Equal(new[] { 0f, 10, 20, 30, 40 }, generator.instantiatePositions.Select(p => p.x));
    }

    [Fact]
    public void SectionsAreLaidAheadByWidthAndTheCameraStepsThroughThem()
    {
        Host.AddScene(3, () => Mode(false));
        Boot();
        Object.FindObjectOfType<LevelManager>().LoadLevelExpert();
        Host.Frame(10);
        var generator = Object.FindObjectOfType<LevelGenerator>();
        List<Vector3> at = generator.instantiatePositions;
        List<float> lengths = generator.sectionLength;
        // Laying stops once the next slot reaches x 50, and the last section starts below x 60.
        Assert.True(generator.instantiatePosition.x >= 50 && at.Last().x - 10 < 50);
        Assert.Equal(at.Count, lengths.Count);
        // Sections are laid end to end. A section starting at 0 with length 20 puts the next one
        // at 20.
        for (int i = 1; i < at.Count; i++) Assert.Equal(at[i - 1].x + lengths[i - 1], at[i].x);
        // The widths laid must match, as a sorted set, the widths of the sections active in the
        // scene.
        Assert.Equal(lengths.Select(l => (int)l).OrderBy(l => l), ActiveWidths());
        int placed = at.Count;
        // Moving maxX to 60 must make the generator lay more sections, until the next slot reaches
        // at least 110.
        PController.maxX = new Vector3(60, 0);
        Host.Frame(10);
        Assert.True(at.Count > placed && generator.instantiatePosition.x >= 110);

        Transform mount = Object.FindObjectOfType<PlayerPlatformerController>().transform, camera = Object.FindObjectOfType<Camera>().transform;
        // With the mount at x 6 in the first section, the camera centres on it. For example, a
        // start of 0 and a length of 20 gives a camera x of 10.
        mount.position = new Vector3(6, 0.51f);
        Host.Frame();
        Assert.Equal(at[0].x + lengths[0] / 2, camera.position.x);
        Assert.Equal(lengths[0], camera.GetComponent<BoxCollider2D>().size.x);
        // The mount goes to the camera centre and then 30 past it, which leaves the first section
        // and steps the camera to the second.
        mount.position = new Vector3(camera.position.x, 0.51f);
        Host.Frame();
        mount.position = new Vector3(camera.position.x + 30, 0.51f);
        Host.Frame();
        Assert.Equal(at[1].x + lengths[1] / 2, camera.position.x);
        mount.position = new Vector3(camera.position.x, 0.51f);
        Host.Frame();
        // Moving to x -20 steps back to the first section. The repeat below checks that it stays
        // there, since no section lies before it.
        mount.position = new Vector3(-20, 0.51f);
        Host.Frame();
        Assert.Equal(at[0].x + lengths[0] / 2, camera.position.x);
        mount.position = new Vector3(camera.position.x, 0.51f);
        Host.Frame();
        mount.position = new Vector3(-20, 0.51f);
        Host.Frame();
        Assert.Equal(at[0].x + lengths[0] / 2, camera.position.x);

        // The horizontal extent is five times the screen aspect. For example, 1920 by 1080 gives
        // about 8.889, with the front limiter at three quarters of it ahead of the camera and the
        // back limiter the full extent behind it.
        float horExtent = 5f * Screen.width / Screen.height;
        Assert.Equal(camera.position.x + horExtent * 0.75f, GameObject.Find("Front").transform.position.x, 3);
        Assert.Equal(camera.position.x - horExtent, GameObject.Find("Back").transform.position.x, 3);
        Scenes.Box("Junk", GameObject.Find("Collector").transform.position, Vector2.one);
        Host.Frame();
        Assert.Null(GameObject.Find("Junk"));
    }
}
