// Stand-in for UnityEngine.Input: the mouse position, buttons and keys that the start feeds it for the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>(), _held = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();

        /// <summary>Where the start has put the mouse, in screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return _held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool anyKeyDown { get { return _down.Count > 0; } }
        public static string[] GetJoystickNames() { return new string[0]; }

        /// <summary>Presses a key for the next frame: held and down in it, up in the one after.</summary>
        public static void PressKey(KeyCode key) { _pressed.Add(key); }

        internal static void BeginFrame()
        {
            _up.Clear();
            _up.UnionWith(_held);
            _up.ExceptWith(_pressed);
            _down.Clear();
            _down.UnionWith(_pressed);
            _held.Clear();
            _held.UnionWith(_pressed);
            _pressed.Clear();
        }

        internal static void Reset()
        {
            _pressed.Clear();
            _held.Clear();
            _down.Clear();
            _up.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
