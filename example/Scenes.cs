using TMPro;
using UnityEngine;

/// <summary>
/// The host's part: the build settings, and the scenes that join the game's components, their fields set
/// as the editor would.
/// </summary>
public static class Scenes
{
    /// <summary>The layer of the ground and walls, which the ground checks look for.</summary>
    public const int Ground = 8;

    public static void Register()
    {
        Host.AddScene(0, Boot);
        Host.AddScene(1, MainMenu);
        for (int i = 2; i < 8; i++) Host.AddScene(i, () => { });
        Host.AddScene(8, Level);
    }

    public static void Boot()
    {
        var boot = new GameObject("GameManager");
        boot.AddComponent<Singleton>();
        boot.AddComponent<AudioSource>();
        boot.AddComponent<AudioListener>();
        boot.AddComponent<LevelManager>();
        boot.AddComponent<SoundManager>();
    }

    public static void MainMenu()
    {
        var lives = new GameObject("Lives").AddComponent<MainManuLivesDisplay>();
        lives.livesCountdownText = Text("LivesCountdown");
        lives.livesText = Text("LivesText", new GameObject("LivesPanel").transform);
        lives.deathText = Text("Deaths");
        lives.averageText = Text("Average");
        var scores = new GameObject("Scores").AddComponent<ScoreDisplay>();
        scores.maxText = Text("BestScore");
        scores.distanceText = Text("Distance");
        scores.hiText = Text("BestTotal");
        scores.maxDistanceText = Text("BestDistance");
        Text("Score").gameObject.AddComponent<Score>();
        new GameObject("Sound").AddComponent<SoundOnOff>();
        new GameObject("Play").AddComponent<LoadFromLevelSelectMenu>().levelNumber = 7;
        var google = new GameObject("Google");
        var signIn = google.AddComponent<GoogleSignIn>();
        signIn.signInButtonText = Text("SignIn");
        signIn.authStatusText = Text("AuthStatus");
        signIn.achButton = new GameObject("Achievements");
        signIn.achButton.SetActive(false);
        google.AddComponent<AchManager>();
        google.AddComponent<SaveUpdaterMainMenu>();
        new GameObject("Store").AddComponent<Purchaser>();
    }

    /// <summary>Level 1-1: ground with a pit, a kill zone in it, the pair at the spawn, the camera and the HUD.</summary>
    public static void Level()
    {
        Box("Ground", new Vector3(-2, -0.5f), new Vector2(20, 1)).layer = Ground;
        Box("Ground", new Vector3(26, -0.5f), new Vector2(20, 1)).layer = Ground;
        Box("KillZone", new Vector3(12, -2), new Vector2(8, 2), true).AddComponent<KillZone>();
        (PController rider, PlayerPlatformerController mount) = Pair(new Vector3(0, 1.51f));
        Spawn(rider, mount);
        GameObject camera = Box("Camera", new Vector3(10, 0, -10), new Vector2(40, 30), true);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraTutorial>().ridePosition = mount.transform;
        new GameObject("Score").AddComponent<ScoreManager>();
        Hud();
    }

    /// <summary>The rider and its mount one unit below it, with what keeps them from overlapping.</summary>
    public static (PController, PlayerPlatformerController) Pair(Vector3 at)
    {
        var mount = Body<PlayerPlatformerController>("Mount", "Ride", at - new Vector3(0, 1));
        var rider = Body<PController>("Rider", "Player", at);
        Host.Set(rider, "ride", mount.transform);
        Host.Set(mount, "Player", rider.transform);
        var keeper = rider.gameObject.AddComponent<PlayerRideCompensator>();
        keeper.player = rider.transform;
        keeper.ride = mount.transform;
        keeper.player2 = rider;
        keeper.layermask = 1 << Ground;
        return (rider, mount);
    }

    /// <summary>The spawner: the pair starts at x 0, or at x 28 after leaving the next level to the left.</summary>
    public static void Spawn(PController rider, PlayerPlatformerController mount)
    {
        var spawner = new GameObject("Spawner").AddComponent<Spawner>();
        spawner.transform.position = new Vector3(0, 1.51f);
        Host.Set(spawner, "player", rider.gameObject);
        Host.Set(spawner, "ride", mount.gameObject);
        spawner.rightSpawn = new GameObject("RightSpawn").transform;
        spawner.rightSpawn.position = new Vector3(28, 1.51f);
    }

    static T Body<T>(string name, string tag, Vector3 at) where T : PhysicsObject
    {
        GameObject go = Box(name, at, Vector2.one);
        go.tag = tag;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<AudioSource>();
        var body = go.AddComponent<T>();
        body.resultColliders = new Collider2D[1];
        body.layerMaske = 1 << Ground;
        return body;
    }

    public static void Hud()
    {
        var hud = new GameObject("HUD").AddComponent<GUIManager>();
        foreach (string field in new[] { "skipText", "totalScoreValue", "hiScoreValue", "levelIndexText", "lifeText" })
            Host.Set(hud, field, Text(field));
        foreach (string field in new[] { "newControls", "classicControls", "retryButton", "gameOverPanel", "butHeadText", "inGameMenuPanel" })
            Host.Set(hud, field, new GameObject(field));
        Host.Set(hud, "moveButtons", new[] { new GameObject("MoveLeft"), new GameObject("MoveRight") });
    }

    public static GameObject Box(string name, Vector3 at, Vector2 size, bool isTrigger = false)
    {
        var go = new GameObject(name) { tag = name };
        go.transform.position = at;
        var box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = isTrigger;
        return go;
    }

    public static TextMeshProUGUI Text(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<TextMeshProUGUI>();
    }
}
