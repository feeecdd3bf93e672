// Stand-in for the Unity engine: input as state the host (a test, the start program) sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Dollar = 36, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1 = 324 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>(), upFrame = new Dictionary<KeyCode, int>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down == held.Contains(key)) return;
            if (down) held.Add(key); else held.Remove(key);
            (down ? downFrame : upFrame)[key] = Time.frameCount + 1;
        }
        public static void SetMouse(Vector3 screenPos, bool down) { mousePosition = screenPos; SetKey(KeyCode.Mouse0, down); }
        public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        internal static void Clear() { held.Clear(); downFrame.Clear(); upFrame.Clear(); axes.Clear(); touchList = new Touch[0]; mousePosition = Vector3.zero; }

        static bool At(Dictionary<KeyCode, int> d, KeyCode k) { int f; return d.TryGetValue(k, out f) && f == Time.frameCount; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return At(downFrame, key); }
        public static bool GetKeyUp(KeyCode key) { return At(upFrame, key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis that was never set reads as 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis name not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }
}
