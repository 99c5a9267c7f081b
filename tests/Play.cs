using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host on an empty engine with the example's build settings and its own save folder.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string statsPath;

    protected Play()
    {
        Host.Reset();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rider-and-mount-" + Guid.NewGuid());
        Directory.CreateDirectory(Application.persistentDataPath);
        statsPath = Path.Combine(Application.persistentDataPath, "stats.json");
        Scenes.Register();
    }

    /// <summary>Boots as the game starts and waits for the main menu's first frame.</summary>
    protected static void Boot()
    {
        SceneManager.LoadScene(0);
        Host.Frame(27);
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;

    /// <summary>What the game writes to the log while the action runs.</summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }
}
