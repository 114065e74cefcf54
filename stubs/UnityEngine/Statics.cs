// Stand-in for the Unity engine (not Unity): time, screen, input, log, levels, resources and saved settings.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // A phone-sized landscape screen. As in Unity, a script may not read it while it is being constructed
    // (its constructor or field initializers): the error is logged and the value is 0.
    public static class Screen
    {
        public static int width { get { return Host.constructing ? Host.refuse("get_width") : 800; } }
        public static int height { get { return Host.constructing ? Host.refuse("get_height") : 480; } }
    }

    // Held keys and touches are set by the host.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touchList = new List<Touch>();

        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // Only the arrow keys count, and the value jumps straight to -1, 0 or 1; Unity's
            // default axes also read A/D and W/S and ramp smoothly.
            KeyCode minus = axisName == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow;
            KeyCode plus = axisName == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
            return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
        }

        public static bool GetButton(string buttonName)
        {
            return buttonName == "Jump" && GetKey(KeyCode.Space);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // The level loads at the end of the frame, through the host's scene builder.
        public static void LoadLevel(string name)
        {
            Host.levelToLoad = name;
        }
    }

    // A texture named after each placeholder PNG shipped in the build's Resources folder.
    public static class Resources
    {
        private static readonly Dictionary<string, Texture> loaded = new Dictionary<string, Texture>();

        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Texture texture))
            {
                if (File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png")))
                    texture = new Texture { name = path };
                loaded[path] = texture;
            }
            return texture;
        }
    }

    // Kept in a plain text file, one "key<tab>i|s<tab>value" a line, written on each Set.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string file = "PlayerPrefs.txt";

        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        private static Dictionary<string, object> all
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t');
                            values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return all.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            return all.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            set(key, value);
        }

        public static void SetString(string key, string value)
        {
            set(key, value);
        }

        private static void set(string key, object value)
        {
            if (all.TryGetValue(key, out object old) && old.Equals(value))
                return;
            all[key] = value;
            var lines = new List<string>();
            foreach (var pair in all)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value);
            // Unity keeps changes in memory until PlayerPrefs.Save or quit.
            File.WriteAllLines(file, lines);
        }
    }
}
