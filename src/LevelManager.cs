/*
 * Holds the game's state in static fields shared across scenes, and persists it through SaveStat.
 * OnEnable makes sure stats.json exists, hooks LoadStats to OnLoaded and loads, then hooks
 * SaveStats and ApplyData to OnBeforeSave. In that order, a save first copies the statics into
 * stat and then hands stat to SaveStat. OnDisable saves and unhooks. The scene-loading methods
 * reset the run's state before switching scenes, and Retry and SkipLevel also save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;


public class LevelManager : MonoBehaviour {

    public static int lifeCount;
    public static int score;
    public static int distance;
    public static int maxScore;
    public static int maxDistance;
    public static int totalScore;
    public static int maxTotalScore;
    public static int lastSceneIndex;
    public static int lastUnlockedLevelIndex;
    public static int deathCount;

    public static int controls;
    public static int skips;
    public static bool leftSpawn;
    public static int hardcoreMode; 
    
    public static bool levelStart;

    public static List<int> collectibleStatus;
    /// <summary>
    /// Indexed by scene build index minus 8, one entry per level.
    /// </summary>
    public static List<int> levelTries;
    public static bool cheater;
    public static StatHolder saveDataString;
    public static byte[] saveDataByte;
    public static TextAsset jsonFile;

    public PlayerStats stat;
    public static string dataPath = string.Empty;
    private const string SAVE_NAME = "MainSave";
    private int sceneIndex;
    private Scene scene;
    private SaveGoogle saveCloud;

    public LevelManager()
    {
        
    }

    /// <summary>
    /// The stats file is created empty when it is missing, so Load always has a file to read. OnLoaded
    /// is hooked before Load, so that first load reaches LoadStats.
    /// </summary>
    void OnEnable()
    {
        saveCloud = new SaveGoogle();
        stat = new PlayerStats();
        Debug.Log("onena");
        dataPath = Path.Combine(Application.persistentDataPath, "stats.json");
        if (!File.Exists(dataPath))
        {
            using (File.Create(dataPath)) { }
        }

        SaveStat.OnLoaded += LoadStats;
        Load();

        SaveStat.OnBeforeSave += SaveStats;
        SaveStat.OnBeforeSave += ApplyData;

        scene = SceneManager.GetActiveScene();
        sceneIndex = scene.buildIndex;
        leftSpawn = true;
    }

    void Awake()
    {
        
    }

    /// <summary>
    /// sceneIndex is set in OnEnable, which runs before Start. The first scene waits half a second,
    /// then moves on to scene 1.
    /// </summary>
    IEnumerator Start()
    {
        if (sceneIndex == 0)
        {
            yield return new WaitForSeconds(0.5f);
            SceneManager.LoadScene(1);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Save()
    {
        SaveStat.Save(dataPath, SaveStat.statHolder);
        
    }

    public void Load()
    {
        SaveStat.Load(dataPath);
    }

    /// <summary>
    /// LoadLevel and the three variants below differ only in the scene they load: 2, 3, 6 and 5.
    /// Each clears death, folds the score into maxScore and zeroes the score and
    /// PController.maxX.x.
    /// </summary>
    public void LoadLevel()
    {
        DeathCountdown.isDead = false;
        if (score > maxScore)
        {
            maxScore = score;
        }
        score = 0;
        PController.maxX.x = 0;
        SceneManager.LoadScene(2);
    }

    public void LoadLevelExpert()
    {
        DeathCountdown.isDead = false;
        if (score > maxScore)
        {
            maxScore = score;
        }
        score = 0;
        PController.maxX.x = 0f;
        SceneManager.LoadScene(3);
    }

    public void LoadLevelHardcore()
    {
        DeathCountdown.isDead = false;
        if (score > maxScore)
        {
            maxScore = score;
        }
        score = 0;
        PController.maxX.x = 0;
        SceneManager.LoadScene(6);
    }

    public void LoadLevelRMK1()
    {
        DeathCountdown.isDead = false;
        if (score > maxScore)
        {
            maxScore = score;
        }
        score = 0;
        PController.maxX.x = 0f;
        SceneManager.LoadScene(5);
    }

    public void MainMenu()
    {
        // Recorder runs before Save so the saved maxima include this run.
        Recorder();
        Save();
        SceneManager.LoadScene(1);
    }

    public void Recorder()
    {
        if (score > maxScore)
        {
            maxScore = score;
        }
        if (distance > maxDistance)
        {
            maxDistance = distance;
        }
        if (totalScore > maxTotalScore)
        {
            maxTotalScore = totalScore;
        }
        PController.maxX.x = 0f;

        levelStart = true;
        // These counters are static, so they would carry stale overlap counts into the next scene
        // unless they are zeroed here.
        HorizontalCompensator.playerFatCounter = 0;
        HorizontalCompensator.rideFatCounter = 0;

        Physics2D.defaultContactOffset = 0.01f;
        DeathCountdown.isDead = false;

        MovingPlatform2.playerCanJumpPlatform = false;
        MovingPlatform2.playerOnAFuckinPlatform = false;
        MovingPlatform2.rideCanJumpPlatform = false;
        MovingPlatform2.rideOnAFuckinPlatform = false;
    }

    public void Retry()
    {
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        Recorder();
        deathCount++;
        // Needs a level scene (index 8 or more). Save runs before the reload so the extra death
        // and try are kept.
        levelTries[sceneIndex - 8]++;
        if (GUIManager.vibrationOff == false)
        {
            Vibration.Vibrate(65);
        }
        Save();
        score = 0; 
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void SkipLevel()
    {
        if (skips > 0)
        {
            // Allowed only when the next scene is past the last unlocked one. With
            // lastUnlockedLevelIndex 12, scene 12 can skip to 13, while scene 10 cannot, since 11
            // is not above 12. The unlocked index is not changed here.
            if (lastUnlockedLevelIndex < SceneManager.GetActiveScene().buildIndex+1)
            {
                Recorder();
                Save();
                skips--;
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
    }

    void OnDisable()
    {
        Save();

        SaveStat.OnLoaded -= LoadStats;
        SaveStat.OnBeforeSave -= SaveStats;
        SaveStat.OnBeforeSave -= ApplyData;
    }

    public void SaveStats()
    {
        stat.lives = lifeCount;
        stat.deaths = deathCount;

        stat.highScore = maxScore;
        stat.highTotalScore = maxTotalScore;
        stat.maxDistance = maxDistance;

        stat.lastPlayedLevel = lastSceneIndex;
        stat.lastUnlockedLevel = lastUnlockedLevelIndex;

        // Sound flags are stored as 1 for off and 0 for on. LoadStats reads any value other than 1
        // as on.
        stat.soundOff = SoundOnOff.soundOff == true ? 1 : 0;
        stat.musicOff = SoundOnOff.musicOff == true ? 1 : 0;
        stat.sfxOff = SoundOnOff.sfxOff == true ? 1 : 0;

        stat.controls = controls;
        stat.skips = skips;
        // These assignments share the list objects rather than copying them, so later changes to
        // collectibleStatus or levelTries also show in stat.
        stat.collectibles = collectibleStatus;
        stat.levelTries = levelTries;

        Debug.Log("savestats");
    }

    /// <summary>
    /// Takes the last PlayerStats that the file held, or a new player's when it held none.
    /// </summary>
    public void LoadStats()
    {
        List<PlayerStats> saved = SaveStat.statHolder.playerStats;
        stat = saved.Count > 0 ? saved[saved.Count - 1] : new PlayerStats();
        lifeCount = stat.lives;
        deathCount = stat.deaths;
    
        maxScore = stat.highScore;
        maxTotalScore = stat.highTotalScore;
        maxDistance = stat.maxDistance;

        lastSceneIndex = stat.lastPlayedLevel;
        lastUnlockedLevelIndex = stat.lastUnlockedLevel;

        SoundOnOff.soundOff = stat.soundOff == 1 ? true : false;
        SoundOnOff.musicOff = stat.musicOff == 1? true : false;
        SoundOnOff.sfxOff = stat.sfxOff == 1 ? true : false;

        controls = stat.controls;
        skips = stat.skips;
        collectibleStatus = stat.collectibles;
        levelTries = stat.levelTries;

        Debug.Log("loadstats");
    }

    public void ApplyData()
    {
        // LoadStats reads the last entry of SaveStat.statHolder.playerStats, so what AddPlayerStat
        // appends here is what the next load restores.
        SaveStat.AddPlayerStat(stat);
        Debug.Log("applydata");
    }
}
