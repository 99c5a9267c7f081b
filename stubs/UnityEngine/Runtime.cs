// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Debug, JsonUtility,
// the script attributes, WaitForSeconds, Social, and UnityEngine.SceneManagement. The host sets input,
// the screen and the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime;
        public static float timeScale;
        public static float deltaTime { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }
        internal static double now;

        static Time() => Reset();

        internal static void Reset()
        {
            fixedDeltaTime = 0.02f;
            timeScale = 1;
            deltaTime = timeSinceLevelLoad = frameCount = 0;
            now = 0;
        }

        /// <summary>One frame of one fixed step: deltaTime is the fixed step in scaled time.</summary>
        internal static void Advance()
        {
            frameCount++;
            deltaTime = fixedDeltaTime * timeScale;
            now += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }
    }

    /// <summary>Axes, buttons and keys that the host sets; a button is down in the frame of its press only.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly Buttons buttons = new Buttons();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static float GetAxisRaw(string axisName) => Math.Sign(GetAxis(axisName));
        public static bool GetButtonDown(string buttonName) => buttons.down.Contains(buttonName);
        public static bool GetKey(string name) => held.Contains(name);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Presses or releases a button or key; the press shows in the next frame.</summary>
        public static void SetButton(string name, bool isHeld)
        {
            if (isHeld && held.Add(name)) buttons.pressed.Add(name);
            if (!isHeld && held.Remove(name)) buttons.released.Add(name);
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            buttons.Reset();
        }
    }

    /// <summary>Buttons pressed or released between frames are down or up in the next frame only.</summary>
    internal class Buttons
    {
        internal readonly HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();
        internal HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        internal void BeginFrame()
        {
            down = new HashSet<string>(pressed);
            up = new HashSet<string>(released);
            pressed.Clear();
            released.Clear();
        }

        internal void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal void Reset()
        {
            pressed.Clear();
            released.Clear();
            EndFrame();
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class Application
    {
        /// <summary>The host can point it at a folder of its own.</summary>
        public static string persistentDataPath = Path.GetTempPath();

        public static void Quit() => Debug.Log("Application.Quit");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>Lines for the editor's scene view; there is none here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    /// <summary>Public fields only, as Unity's serializer.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    /// <summary>Unity's own platform, active until another is: its user is never signed in.</summary>
    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;
        public string userName => "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Host.sceneCount;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
    }
}
