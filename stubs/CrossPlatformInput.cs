// Stand-in for Standard Assets' CrossPlatformInput: virtual axes and buttons that the on-screen controls
// and the host set. Where a virtual control is at rest the device's Input answers, as in standalone mode.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) && v != 0 ? v : Input.GetAxis(name);
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) && v != 0 ? v : Input.GetAxisRaw(name);
        public static bool GetButtonDown(string name) => down.Contains(name) || Input.GetButtonDown(name);
        public static bool GetButtonUp(string name) => up.Contains(name) || Input.GetButtonUp(name);

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetAxisZero(string name) => axes[name] = 0;

        /// <summary>The press or release shows in the next frame.</summary>
        public static void SetButtonDown(string name) => pressed.Add(name);
        public static void SetButtonUp(string name) => released.Add(name);

        internal static void BeginFrame()
        {
            down = new HashSet<string>(pressed);
            up = new HashSet<string>(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            released.Clear();
            EndFrame();
        }
    }

    /// <summary>An on-screen button; the game only holds a reference to one.</summary>
    public class ButtonHandler : MonoBehaviour { }
}
