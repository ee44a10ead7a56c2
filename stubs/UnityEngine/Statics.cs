// Stand-in for Unity 4's static services (UnityEngine): Time, Input, Application, Resources,
// PlayerPrefs and Debug. The host sets the input; Engine.cs runs the clock.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>One frame is 0.02 s of real time; deltaTime is that times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static float horizontal, vertical;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0f;
        }
    }

    public static class Application
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.Print("url: " + url); }
    }

    public static class Resources
    {
        /// <summary>The prefab registered under that path, or null.</summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            return Engine.prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(Convert.ToString(message)); }
    }

    /// <summary>Kept in the file that PLAYERPREFS_FILE names, a key=value a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        int value;
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value)) values[line.Substring(0, eq)] = value;
                    }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
