// Stand-in for Unity's Time, Input, KeyCode and Debug (not Unity itself): frame clock, one-frame input set by the host, console log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;
        public static float time => (float)now;
        public static float unscaledTime => (float)unscaledNow;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static HashSet<int> mouse = new HashSet<int>(), nextMouse = new HashSet<int>();
        internal static HashSet<string> buttons = new HashSet<string>(), nextButtons = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>(), nextAxes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouse.Contains(button);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        /// <summary>
        /// An axis name with no value this frame gives 0 here; Unity throws an ArgumentException
        /// for an axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void BeginFrame()
        {
            (keys, nextKeys) = (nextKeys, keys); (mouse, nextMouse) = (nextMouse, mouse);
            (buttons, nextButtons) = (nextButtons, buttons); (axes, nextAxes) = (nextAxes, axes);
        }
        internal static void EndFrame() { keys.Clear(); mouse.Clear(); buttons.Clear(); axes.Clear(); }
        internal static void Clear() { EndFrame(); nextKeys.Clear(); nextMouse.Clear(); nextButtons.Clear(); nextAxes.Clear(); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Debug
    {
        public static void Log(object message, Object context = null) => Console.WriteLine(message);
        public static void LogWarning(object message, Object context = null) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context = null) => Console.Error.WriteLine("Error: " + message);
        internal static void Exception(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }
}
