// Stand-in for Unity's Input and PlayerPrefs. The host presses keys, turns the wheel and puts
// fingers down for one frame, and holds keys until it lets them go; PlayerPrefs
// live in a JSON file under GAME_DATA_DIR (default: a folder in the system temp dir), so saved
// values last between runs as they do on a device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Delete, Tab, Clear, Return, Pause, Escape, Space,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Exclaim, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus,
        Comma, Minus, Period, Slash, Colon, Semicolon, Less, Equals, Greater, Question, At,
        LeftBracket, Backslash, RightBracket, Caret, Underscore, BackQuote,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        private static readonly HashSet<KeyCode> kept = new HashSet<KeyCode>();
        private static readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3];
        private static Touch[] touches = new Touch[0];
        private static float scroll;

        /// <summary>Presses a key for the next frame (the host's "key" command).</summary>
        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
        /// <summary>Holds a key down until it is let go (a modifier held while the mouse works).</summary>
        public static void HoldKey(KeyCode key, bool hold) { if (hold) kept.Add(key); else kept.Remove(key); }
        /// <summary>The mouse for the next frame: where it is, and a button pressed (down) or held.</summary>
        public static void Mouse(Vector3 position, int button = -1, bool pressed = false)
        {
            mousePosition = position;
            if (button < 0) return;
            mouseHeld[button] = true;
            if (pressed) mouseDown[button] = true;
        }
        /// <summary>Turns the mouse wheel for the next frame.</summary>
        public static void Scroll(float delta) { scroll = delta; }
        /// <summary>The fingers on the screen for the next frame.</summary>
        public static void Touches(params Touch[] fingers) { touches = fingers; }

        internal static void EndFrame()
        {
            down.Clear();
            held.Clear();
            Array.Clear(mouseDown, 0, 3);
            Array.Clear(mouseHeld, 0, 3);
            touches = new Touch[0];
            scroll = 0;
        }

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>"Mouse ScrollWheel" is the wheel; other axes rest at 0.</summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }

        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key) || kept.Contains(key); }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        internal static string DataDir
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "lottery-terminal-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        private static string FilePath { get { return Path.Combine(DataDir, "playerprefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }
        /// <summary>Forgets what was read, so the next read comes from the file again (a new run).</summary>
        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}
