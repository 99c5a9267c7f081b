using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: this plays the engine's part. It registers the scenes, boots the game, and plays the main
// menu, level 1-1 until a death, a retry and the way back to the menu, printing what the game shows.
Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "rider-and-mount-example");
Directory.CreateDirectory(Application.persistentDataPath);
Console.WriteLine("== saved progress in " + Application.persistentDataPath);
Scenes.Register();

SceneManager.LoadScene(0);
Host.Frame(30);
Show("boot, then the main menu");
Console.WriteLine("   " + Text("Deaths") + ", " + Text("Average") + ", best total " + Text("BestTotal"));

UnityEngine.Object.FindObjectOfType<LoadFromLevelSelectMenu>().LoadTargetScene();
Host.Frame();
Show("level " + Text("levelIndexText") + ", " + Text("lifeText"));

Input.SetAxis("Horizontal", 1);
Host.Frame(20);
Show("input held right");
Input.SetButton("Jump", true);
Host.Frame(10);
Input.SetButton("Jump", false);
Show("a jump");
for (int i = 0; i < 300 && !DeathCountdown.isDead; i++) Host.Frame();
Host.Frame();
Input.SetAxis("Horizontal", 0);
Show("into the kill zone");
Console.WriteLine("   game over panel shown: " + (GameObject.Find("gameOverPanel") != null) + ", total " + Text("totalScoreValue")
    + ", best " + Text("hiScoreValue") + ", time scale " + Time.timeScale);

UnityEngine.Object.FindObjectOfType<GUIManager>().Back();
Host.Frame();
Show("Back: a retry, " + Text("levelIndexText"));

UnityEngine.Object.FindObjectOfType<LevelManager>().MainMenu();
Host.Frame();
Show("MainMenu");
Console.WriteLine("   " + Text("Deaths") + ", " + Text("Average"));
Host.Reset();

static void Show(string step)
{
    Console.WriteLine("== " + step);
    var rider = UnityEngine.Object.FindObjectOfType<PController>();
    var mount = UnityEngine.Object.FindObjectOfType<PlayerPlatformerController>();
    if (rider) Console.WriteLine("   rider at " + rider.transform.position + ", mount at " + mount.transform.position);
    Console.WriteLine("   scene " + SceneManager.GetActiveScene().buildIndex + ", tries on 1-1 " + LevelManager.levelTries[0]
        + ", deaths " + LevelManager.deathCount + ", lives " + LevelManager.lifeCount);
}

static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
