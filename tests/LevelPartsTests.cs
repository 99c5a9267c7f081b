/*
 * Tests the level parts in scene 9. Each test registers a builder for that scene, and Enter boots,
 * loads the scene and runs one frame. The test then moves the rider, the mount or a plain Player
 * box, steps frames and checks positions, tags or flags. The builders cover moving, falling,
 * pushing and looping platforms, a patrolling enemy and two crushers, eased enemies, a portal with
 * spike, resetter and camera switches, and small trigger parts. Rider, Mount and Find look objects
 * up again on each use, so they follow whatever scene is loaded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelPartsTests : Play
{
    static Transform Rider => Object.FindObjectOfType<PController>().transform;
    static Transform Mount => Object.FindObjectOfType<PlayerPlatformerController>().transform;
    static Transform Find(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// The order matters: the builder is registered before Boot, and the scene is loaded after it.
    /// The one frame lets the new scene run once before the test acts.
    /// </summary>
    static void Enter(Action build)
    {
        Host.AddScene(9, build);
        Boot();
        SceneManager.LoadScene(9);
        Host.Frame();
    }

    /// <summary>A platform four wide: a trigger on top, a solid child, and its settings.</summary>
    static MovingPlatform2 Platform(string name, Vector3 at, Vector3 speed, Vector3 distance)
    {
        // The trigger box is scaled to four wide and tagged MovingPlatform. The solid child below
        // gives the pair something to stand on.
        GameObject go = Scenes.Box(name, at, Vector2.one, true);
        go.tag = "MovingPlatform";
        go.transform.localScale = new Vector3(4, 1, 1);
        // Setting transform.parent keeps the world position, so the solid child stays centred on
        // the trigger.
        Scenes.Box("Solid", at, Vector2.one).transform.parent = go.transform;
        var platform = go.AddComponent<MovingPlatform2>();
        platform.moveSpeed = speed;
        Host.Set(platform, "moveDistance", distance);
        return platform;
    }

    static void Platforms()
    {
        Scenes.Pair(new Vector3(10, 2.02f));
        // Moves right at 2 per second for up to 3 units. The test expects a peak x between 13 and
        // 13.05, and it must never pass back below 10.
        MovingPlatform2 moving = Platform("Moving", new Vector3(10, 0), new Vector3(2, 0), new Vector3(3, 0));
        moving.movesHorizontal = moving.movesRight = true;
        // Falls only when loaded, by up to 2 units. The test expects it near y -2 while carrying
        // the pair and back at 0 after they leave.
        MovingPlatform2 falling = Platform("Falling", new Vector3(30, 0), new Vector3(0, 2), new Vector3(0, 2));
        falling.fallsWhenPlayerIsOn = true;
        MovingPlatform2 pushing = Platform("Pushing", new Vector3(50, 0), new Vector3(3, 0), Vector3.zero);
        pushing.gameObject.AddComponent<Rigidbody2D>();
        // Parenting keeps the world position, so the pusher stays at x 52.2, 2.2 right of the
        // platform centre. The test later expects its world x scale to be 1.
        GameObject pusher = Scenes.Box("Pusher", new Vector3(52.2f, 1), Vector2.one, true);
        pusher.tag = "HorizontalPusher";
        pusher.transform.parent = pushing.transform;
        pusher.transform.localScale = new Vector3(0.5f, 1, 1);
        pusher.AddComponent<MovingPlatformHorizontalPusher>();
        // The looper box spans x 69.5 to 70.5. The test moves Pushing to 67.8, where its four-wide
        // body reaches 69.8, and expects it sent to (40, 0).
        Scenes.Box("Looper", new Vector3(70, 1), Vector2.one, true).AddComponent<MovingPlatformInfiniteLooper>().startPosition = new Vector3(40, 0);
    }

    [Fact]
    public void PlatformsMoveBetweenTheirLimitsCarryFallReturnAndPush()
    {
        Enter(Platforms);
        Transform moving = Find("Moving");
        // The gap between mount and platform must still hold to one decimal after the platform
        // moves, which shows that the mount was carried.
        float offset = Mount.position.x - moving.position.x;
        float farthest = 0;
        // Host.Frame sits in the loop iterator, so each of the 100 reads comes before the next
        // frame and the first read sees the entered scene.
        for (int i = 0; i < 100; i++, Host.Frame()) farthest = Math.Max(farthest, moving.position.x);
        Assert.InRange(farthest, 13f, 13.05f);
        Assert.InRange(moving.position.x, 10f, 13.05f);
        Assert.Equal(offset, Mount.position.x - moving.position.x, 1);

        // Mount on the falling platform, rider on the mount.
        Mount.position = new Vector3(30, 1.02f);
        Rider.position = new Vector3(30, 2.03f);
        Host.Frame(40);
        Transform falling = Find("Falling");
        Assert.InRange(falling.position.y, -2.05f, -1.5f);
        Assert.Equal(1.02f, Mount.position.y - falling.position.y, 1);
        // Both are lifted clear at x 40. Sixty frames must bring the platform back to y 0.
        Mount.position = Rider.position = new Vector3(40, 5);
        Host.Frame(60);
        Assert.Equal(0, falling.position.y, 1);

        Assert.Equal(1, Find("Pusher").lossyScale.x);
        Mount.position = new Vector3(52.2f, 1);
        Host.Frame(2);
        // Two frames inside the pusher move the mount from 52.2 to 52.26.
        Assert.Equal(52.26f, Mount.position.x, 3);
        Find("Pushing").position = new Vector3(67.8f, 0);
        Host.Frame();
        Assert.Equal(new Vector3(40, 0), Find("Pushing").position);
    }

    static void Enemies()
    {
        // The ground runs from x -40 to 40 with its top at y 0.
        Scenes.Box("Ground", new Vector3(0, -0.5f), new Vector2(80, 1)).layer = Scenes.Ground;
        (PController rider, _) = Scenes.Pair(new Vector3(0, 1.51f));
        rider.transform.position = new Vector3(20, 0.51f);
        // A trigger under the rider. The test expects its collider offset y to become -0.46 while
        // the rider is on the enemy.
        GameObject check = Scenes.Box("GroundCheck", new Vector3(20, 0.51f), new Vector2(0.8f, 0.2f), true);
        check.transform.parent = rider.transform;
        check.AddComponent<GroundCheckOffsetter>();
        GameObject fat = Scenes.Box("EnemyFat", new Vector3(20, 1), new Vector2(2, 2), true);
        // Constant speed 2 toward +x, for up to 2 units. The test expects a peak at x 22 and a
        // return to 20 after 100 frames.
        var enemy = fat.AddComponent<EnemyTouchKill>();
        (enemy.constantSpeed, enemy.movePositive, enemy.speed, enemy.maxDistance, enemy.direction) = (true, true, 2, 2, new Vector3(1, 0));
        // Two crushers 0.8 apart, spanning x 39.5 to 41.3. A rider at 40.4 overlaps both and must
        // die, while at (39.8, 3) it touches neither.
        Scenes.Box("Crusher", new Vector3(40, 1), Vector2.one, true).AddComponent<HorizontalCompensator>();
        Scenes.Box("Crusher", new Vector3(40.8f, 1), Vector2.one, true).AddComponent<HorizontalCompensator>();
    }

    [Fact]
    public void EnemiesGoBackAndForthCarryTheRiderAndTwoCrushersKill()
    {
        Enter(Enemies);
        Transform fat = Find("EnemyFat");
        Host.Frame(4);
        Assert.True(Rider.GetComponent<PController>().onEnemy);
        Assert.True(Rider.position.x > 20.15f);
        Assert.Equal(-0.46f, Find("GroundCheck").GetComponent<BoxCollider2D>().offset.y);
        float farthest = 0;
        for (int i = 0; i < 100; i++, Host.Frame()) farthest = Math.Max(farthest, fat.position.x);
        Assert.Equal(22, farthest, 1);
        Assert.Equal(20, fat.position.x, 1);

        // The counters are static and can carry over from earlier frames or tests, so they are
        // zeroed before the crusher check.
        HorizontalCompensator.playerFatCounter = HorizontalCompensator.rideFatCounter = 0;
        Rider.position = new Vector3(39.8f, 3);
        Host.Frame(2);
        Assert.False(DeathCountdown.isDead);
        Rider.position = new Vector3(40.4f, 1);
        Host.Frame(2);
        Assert.True(DeathCountdown.isDead);
        Assert.True(LevelManager.deathCount > 0);
    }

    /// <summary>Two eased enemies, the second one moved by a platform and not on its own.</summary>
    static void EasedEnemies()
    {
        foreach (string name in new[] { "Eased", "Carrier" })
        {
            // The two enemies have the same easing settings, and only Carrier is flagged
            // usedForPlatform.
            var enemy = new GameObject(name).AddComponent<EnemyTouchKill>();
            (enemy.movePositive, enemy.speed, enemy.maxDistance, enemy.expoConstant, enemy.direction) = (true, 0.1f, 2, 1, new Vector3(1, 0));
            enemy.usedForPlatform = name == "Carrier";
        }
    }

    [Fact]
    public void EasedEnemiesCoverTheSameGroundEachSecondAtAnyFrameRateAndAPlatformOneStays()
    {
        Host.AddScene(9, EasedEnemies);
        // Both runs cover half a second: 0.02 × 25 and 0.01 × 50. Eased must land between 0.16 and
        // 0.18 either way. Carrier must stay at x 0 while its displacement grows.
        foreach ((float step, int frames) in new[] { (0.02f, 25), (0.01f, 50) })
        {
            Time.fixedDeltaTime = step;
            // Reloading rebuilds both enemies at the origin for each step size.
            SceneManager.LoadScene(9);
            Host.Frame(frames);
            Assert.InRange(Find("Eased").position.x, 0.16f, 0.18f);
            Assert.Equal(0, Find("Carrier").position.x);
            Assert.True(Find("Carrier").GetComponent<EnemyTouchKill>().displacement.x > 0);
        }
    }

    static void Passages()
    {
        Scenes.Box("Ground", new Vector3(0, -0.5f), new Vector2(80, 1)).layer = Scenes.Ground;
        (PController rider, PlayerPlatformerController mount) = Scenes.Pair(new Vector3(0, 1.51f));
        Scenes.Spawn(rider, mount);
        // The spike at (-10, 0.5) is handed both bodies. Sending the rider there must put the pair
        // at x 0 when leftSpawn is set and at x 28 when it is not.
        var spike = new GameObject("Spike").AddComponent<SpikeKiller>();
        spike.transform.position = new Vector3(-10, 0.5f);
        Host.Set(spike, "player", rider.gameObject);
        Host.Set(spike, "ride", mount.gameObject);
        var resetter = new GameObject("Resetter").AddComponent<Resetter>();
        Host.Set(resetter, "Player", rider.gameObject);
        Host.Set(resetter, "Ride", mount.gameObject);
        // The portal exit at (25, 3). The test expects its trigger to be off just after a teleport
        // and back on within 50 frames.
        var end = new GameObject("PortalEnd");
        end.transform.position = new Vector3(25, 3);
        end.AddComponent<CapsuleCollider2D>().isTrigger = true;
        var portal = new GameObject("Portal").AddComponent<Portal>();
        portal.transform.position = new Vector3(-20, 1);
        portal.gameObject.AddComponent<CapsuleCollider2D>().isTrigger = true;
        portal.end = end.transform;
        // Only Camera0 starts active.
        var cameras = new[] { new GameObject("Camera0"), new GameObject("Camera1"), new GameObject("Camera2") };
        cameras[1].SetActive(false);
        cameras[2].SetActive(false);
        // Two switches, at x 10 and x 20, pick the camera by the rider's side: x 5 gives Camera0,
        // 15 gives Camera1 and 30 gives Camera2. Each switch gets its own LeftSide and RightSide
        // objects.
        foreach (float x in new[] { 10f, 20f })
        {
            var cameraSwitch = new GameObject("Switch").AddComponent<CameraSwitch>();
            cameraSwitch.transform.position = new Vector3(x, 0);
            (cameraSwitch.player, cameraSwitch.ride, cameraSwitch.cameras) = (rider.gameObject, mount.gameObject, cameras);
            (cameraSwitch.spawnerLeft, cameraSwitch.spawnerRight) = (new GameObject("LeftSide"), new GameObject("RightSide"));
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this lists the active cameras joined with
    /// commas, or an empty string if none is active.
    /// </summary>
    static string ActiveCamera() => string.Join(",", Array.FindAll(new[] { "Camera0", "Camera1", "Camera2" }, c => GameObject.Find(c) != null));

    [Fact]
    public void PortalSpikesResetAndCameraSwitches()
    {
        // Set before entering so the spike returns the pair to the left spawn at x 0.
        LevelManager.leftSpawn = true;
        Enter(Passages);
        Rider.position = new Vector3(-20, 1);
        Host.Frame();
        Assert.Equal(new Vector3(25, 3), Rider.position);
        Assert.False(Find("PortalEnd").GetComponent<CapsuleCollider2D>().enabled);
        Host.Frame(50);
        Assert.True(Find("PortalEnd").GetComponent<CapsuleCollider2D>().enabled);

        // Two frames at the spike put the rider back at x 0 and the mount on the ground at y 0.51.
        Rider.position = new Vector3(-10, 1);
        Host.Frame(2);
        Assert.Equal(0, Rider.position.x);
        Assert.Equal(0.51f, Mount.position.y, 2);
        LevelManager.leftSpawn = false;
        Rider.position = new Vector3(-10, 1);
        Host.Frame(2);
        Assert.Equal(28, Rider.position.x);
        Assert.Equal(28, Mount.position.x);

        Rider.position = new Vector3(30, 5);
        // Reset must place the rider one unit above the mount.
        Input.SetButton("Reset", true);
        Host.Frame();
        Assert.Equal(Mount.position + new Vector3(0, 1), Rider.position);

        Assert.Equal("Camera2", ActiveCamera());
        Assert.Null(GameObject.Find("LeftSide"));
        Rider.position = new Vector3(15, 1);
        Host.Frame();
        Assert.Equal("Camera1", ActiveCamera());
        Rider.position = new Vector3(5, 1);
        Host.Frame();
        Assert.Equal("Camera0", ActiveCamera());
        Assert.NotNull(GameObject.Find("LeftSide"));
    }

    /// <summary>The small parts, with a plain body tagged Player to act on.</summary>
    static void Parts()
    {
        // A plain solid body named Player, parked at y 50 away from every part until the loop
        // moves it.
        Scenes.Box("Player", new Vector3(0, 50), Vector2.one).AddComponent<Rigidbody2D>();
        Scenes.Box("Crate", new Vector3(-30, 0), Vector2.one).AddComponent<Rigidbody2D>();
        // The push trigger at the origin is handed the crate and a move of (5, 0). The test
        // expects the crate at x -29.9 at the end.
        var push = Scenes.Box("Push", Vector3.zero, Vector2.one, true).AddComponent<PushObject>();
        Host.Set(push, "pushableObject", GameObject.Find("Crate"));
        Host.Set(push, "move", new Vector3(5, 0));
        Scenes.Box("Positioner", new Vector3(10, 0), Vector2.one, true).AddComponent<PlayerPositioner>();
        var ride = Scenes.Box("RidePlatform", new Vector3(20, 0), new Vector2(2, 1), true).AddComponent<RideMovingPlatform>();
        ride.triggerCollider = ride.GetComponent<BoxCollider2D>();
        // With a compensation of (4, 0), a player entering at x 29.5 must end at 29.42.
        Scenes.Box("WallPush", new Vector3(30, 0), new Vector2(2, 2), true).AddComponent<WallColliderCollisionCompensator>().compensationValue = new Vector3(4, 0);
        Scenes.Box("WallLift", new Vector3(40, 0), new Vector2(2, 4), true).AddComponent<WallPlatformVerticalCompensator>();
        // The follower tracks Player at distance 3 with difference (1, 1). With constantPosition
        // it sits at player + difference, so a player at (2, 0) puts it at (3, 1).
        var follower = new GameObject("Follower").AddComponent<CollectibeFollower>();
        (follower.center, follower.followDistance, follower.difference) = (GameObject.Find("Player").transform, 3, new Vector3(1, 1));
        // The test expects the cloud to gain 0.02 per frame without input. It expects the
        // background to stay still without input and to gain 0.08 in one frame with the horizontal
        // axis at 1.
        new GameObject("Background").AddComponent<BackgroundMover>().speed = 2;
        var cloud = new GameObject("Cloud").AddComponent<BackgroundMover>();
        (cloud.speed, cloud.isCloud) = (1, true);
        new GameObject("Tagged").AddComponent<TagChanger>();
        var panel = new GameObject("Panel");
        // The Activator is given the panel, and the win canvas must be inactive six frames after
        // the test switches it on.
        panel.AddComponent<LevelWon>().winCanvas = new GameObject("WinCanvas");
        new GameObject("Activator").AddComponent<Activator>().theObject = panel;
    }

    [Fact]
    public void SmallPartsActOnWhatTouchesThem()
    {
        Enter(Parts);
        GameObject winCanvas = Object.FindObjectOfType<LevelWon>().winCanvas;
        winCanvas.SetActive(true);
        Host.Frame(6);
        Assert.False(winCanvas.activeSelf);

        Transform player = Find("Player");
        // Each row gives a position to set and the position expected two frames later. The last
        // row is the push trigger at the origin, which must leave the player where it is.
        foreach ((Vector3 at, Vector3 expected) in new[]
        {
            (new Vector3(10, 0.3f), new Vector3(10, 1.1f)),
            (new Vector3(20.5f, 0.2f), new Vector3(20.5f, 1.04f)),
            (new Vector3(29.5f, 0), new Vector3(29.42f, 0)),
            (new Vector3(40.2f, 0.6f), new Vector3(40.2f, 1)),
            (new Vector3(0, 0), new Vector3(0, 0)),
        })
        {
            player.position = at;
            Host.Frame(2);
            Assert.Equal(expected.x, player.position.x, 3);
            Assert.Equal(expected.y, player.position.y, 3);
        }
        Assert.Equal(-29.9f, Find("Crate").position.x, 3);
        Assert.Equal(new Vector3(1, 1), Find("Follower").position);
        player.position = new Vector3(2, 0);
        Object.FindObjectOfType<CollectibeFollower>().constantPosition = true;
        Host.Frame();
        Assert.Equal(new Vector3(3, 1), Find("Follower").position);

        float background = Find("Background").position.x, cloud = Find("Cloud").position.x;
        Host.Frame();
        Assert.Equal((background, cloud + 0.02f), (Find("Background").position.x, Find("Cloud").position.x));
        Input.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.Equal(background + 0.08f, Find("Background").position.x, 4);

        // TagChanger must put the tag back to Ground within one frame.
        Find("Tagged").tag = "Other";
        Host.Frame();
        Assert.Equal("Ground", Find("Tagged").tag);
    }
}
