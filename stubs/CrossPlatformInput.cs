// Stand-in for Standard Assets' CrossPlatformInput: virtual axes and buttons that the on-screen controls
// and the host set. Where a virtual control is at rest the device's Input answers, as in standalone mode.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Buttons buttons = new Buttons();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) && v != 0 ? v : Input.GetAxis(name);
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) && v != 0 ? v : Input.GetAxisRaw(name);
        public static bool GetButtonDown(string name) => buttons.down.Contains(name) || Input.buttons.down.Contains(name);
        public static bool GetButtonUp(string name) => buttons.up.Contains(name) || Input.buttons.up.Contains(name);

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetAxisZero(string name) => axes[name] = 0;

        /// <summary>The press or release shows in the next frame.</summary>
        public static void SetButtonDown(string name) => buttons.pressed.Add(name);
        public static void SetButtonUp(string name) => buttons.released.Add(name);

        internal static void Reset()
        {
            axes.Clear();
            buttons.Reset();
        }
    }

    /// <summary>An on-screen button; the game only holds a reference to one.</summary>
    public class ButtonHandler : MonoBehaviour { }
}
