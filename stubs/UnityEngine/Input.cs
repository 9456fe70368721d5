// Stand-in for the Unity engine (UnityEngine.Input): keys, buttons and axes, set by the host's
// typed commands and by the joystick stand-in instead of a touch screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Input reads key, button and axis state from names set by Hold, Release, Press and SetAxis,
    /// not from devices.
    /// </summary>
    public enum KeyCode { Escape, A, D, M, P }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> releaseAfterFrame = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        internal static void Hold(string name) { if (held.Add(name)) down.Add(name); }
        internal static void Release(string name) { if (held.Remove(name)) up.Add(name); }
        internal static void Press(string name) { Hold(name); releaseAfterFrame.Add(name); }
        internal static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            foreach (var k in releaseAfterFrame) Release(k);
            releaseAfterFrame.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
        /// <summary>
        /// An axis that was never set gives 0, whereas Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
    }
}
