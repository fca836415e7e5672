// Stand-in for the Unity engine (UnityEngine): time, input, logging, levels, saved prefs and device information,
// all served by the host (see Host.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Host.DeltaTime; } }
        public static float time { get { return Host.frame * Host.DeltaTime; } }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Input
    {
        internal static Vector2 pointer;
        internal static bool pressed;
        internal static Vector3 tilt;
        public static Vector3 mousePosition { get { return new Vector3(pointer.x, pointer.y, 0); } }
        public static Vector3 acceleration { get { return tilt; } }
        public static bool multiTouchEnabled { get; set; }
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void Break() { }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string loadedLevelName { get { return Host.levelName; } }
        public static void LoadLevel(string name) { Host.RequestLevel(name); }
        public static void OpenURL(string url) { Host.Print("[url] " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Saved preferences, kept in the file the host names (in memory only when it names none).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }
        static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values)); }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue;
        }
    }
}
