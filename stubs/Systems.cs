// Stand-in for Unity's Time, Input, Screen, Cursor, Application, PlayerPrefs and Resources: plain
// values that the host's part sets and the scripts read. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static double now;
        public static float time => (float)now;
    }

    public static class Input
    {
        // Set by the host's part; y grows up from the bottom of the screen.
        public static Vector3 mousePosition;
        static readonly bool[] buttons = new bool[3], lastButtons = new bool[3];
        static readonly HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();

        public static void SetMouseButton(int button, bool down) => buttons[button] = down;
        public static void SetKey(string name, bool down) { if (down) keys.Add(name); else keys.Remove(name); }

        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => buttons[button] && !lastButtons[button];
        public static bool GetMouseButtonUp(int button) => !buttons[button] && lastButtons[button];
        public static bool GetKey(string name) => keys.Contains(name);
        public static bool GetKeyDown(string name) => keys.Contains(name) && !lastKeys.Contains(name);

        // At the end of each frame the state becomes the one the next frame compares against.
        internal static void EndFrame()
        {
            buttons.CopyTo(lastButtons, 0);
            lastKeys.Clear(); lastKeys.UnionWith(keys);
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) buttons[i] = lastButtons[i] = false;
            keys.Clear(); lastKeys.Clear();
        }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        // The desktop's size; the host's part may set it.
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor { public static CursorLockMode lockState; }

    public enum RuntimePlatform { WindowsEditor = 7, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName { get; internal set; } = "";
        // Set by Quit; the host's part reads it and ends.
        public static bool quitRequested { get; internal set; }
        public static void Quit() => quitRequested = true;
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Resources
    {
        // What the host's part registered by name.
        public static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static Object Load(string path) => registered.TryGetValue(path, out var o) ? o : null;
    }
}
