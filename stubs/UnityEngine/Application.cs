// Stand-in for the Unity engine (UnityEngine): Application, Screen, Input and KeyCode, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>GAME_DATA_DIR if set, else PersistentData beside the program; created on use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Unity gives the project's Assets folder in the editor or the player's data folder; here
        /// it is the program's own folder without a trailing separator.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080x1920 whatever the window, unlike Unity, which reports the current screen
        /// or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum KeyCode
    {
        Escape = 27,
        V = 118
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>();
        static readonly bool[] s_Held = new bool[3], s_Pressed = new bool[3], s_Released = new bool[3];

        /// <summary>The key reads as pressed (GetKeyDown) during the next Step only.</summary>
        public static void SimulateKeyDown(KeyCode key) { s_PendingKeys.Add(key); }
        /// <summary>Press (true) or release (false) a mouse button: GetMouseButton follows it at once;
        /// GetMouseButtonDown/Up read true from then until the end of the next Step.</summary>
        public static void SimulateMouseButton(int button, bool pressed)
        {
            if (s_Held[button] == pressed) return;
            s_Held[button] = pressed;
            if (pressed) s_Pressed[button] = true; else s_Released[button] = true;
        }

        /// <summary>
        /// Only keys queued by SimulateKeyDown read as down; no keyboard is read, unlike Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return s_Held[button]; }
        public static bool GetMouseButtonDown(int button) { return s_Pressed[button]; }
        public static bool GetMouseButtonUp(int button) { return s_Released[button]; }
        public static bool multiTouchEnabled { get; set; } = true;

        internal static void BeginFrame()
        {
            s_KeysDown.Clear();
            s_KeysDown.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
        }
        internal static void EndFrame()
        {
            s_KeysDown.Clear();
            Array.Clear(s_Pressed, 0, 3);
            Array.Clear(s_Released, 0, 3);
        }
        internal static void ResetState()
        {
            s_PendingKeys.Clear();
            EndFrame();
            Array.Clear(s_Held, 0, 3);
        }
    }

    public static class Debug
    {

        public static void Log(object message) { Console.Out.WriteLine(Str(message)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Str(message)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Str(message)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }

        static string Str(object message) { return message == null ? "Null" : message.ToString(); }
    }

    /// <summary>Kept in PlayerPrefs.json in Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { s_Values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var root = JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject;
                    foreach (var kind in new[] { "int", "float", "string" })
                        if (root?[kind] is JsonObject o)
                            foreach (var p in o)
                                s_Values[p.Key] = kind == "int" ? p.Value.GetValue<int>() : kind == "float" ? (object)p.Value.GetValue<float>() : p.Value.GetValue<string>();
                }
                return s_Values;
            }
        }

        public static void Save()
        {
            var root = new JsonObject { ["int"] = new JsonObject(), ["float"] = new JsonObject(), ["string"] = new JsonObject() };
            foreach (var p in Values)
            {
                if (p.Value is int i) root["int"][p.Key] = i;
                else if (p.Value is float f) root["float"][p.Key] = f;
                else root["string"][p.Key] = (string)p.Value;
            }
            File.WriteAllText(FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>
        /// Each set writes the whole file at once, whereas Unity keeps changes in memory until Save
        /// or a normal quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
    }
}
