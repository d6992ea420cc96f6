// Stand-in for Unity's PlayerPrefs, UnityEvent and SceneManager. PlayerPrefs are kept in a plain
// file that the host names (key, tab, value a line), so progress survives a restart, as on a
// device. SceneManager hands each load to the host, which builds the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        /// <summary>Reads the prefs kept in the file (none if it is null or absent) and keeps later changes there.</summary>
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var cut = line.IndexOf('\t');
                if (cut > 0) values[line.Substring(0, cut)] = line.Substring(cut + 1);
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key, string fallback = "") => values.TryGetValue(key, out var v) ? v : fallback;
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out var n) ? n : fallback;
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value.ToString());

        static void Set(string key, string value)
        {
            values[key] = value;
            Console.WriteLine($"saved: {key} = {value}");
            if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }

    namespace Events
    {
        public class UnityEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners.ToList()) call(); }
        }
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public string name { get; internal set; }
        }

        public static class SceneManager
        {
            /// <summary>Set by the host: builds the named scene, or returns false if it is not in the build.</summary>
            public static Func<string, bool> Loader;
            static string active = "", pending;

            public static Scene GetActiveScene() => new Scene { name = active };

            /// <summary>Like Unity, the load happens at the end of the frame.</summary>
            public static void LoadScene(string name) => pending = name;

            internal static void EndFrame()
            {
                var name = pending;
                pending = null;
                if (name != null && Loader != null && Loader(name)) active = name;
            }
        }
    }

    // Namespaces the scripts import; nothing in them is called.
    namespace UI { internal static class Namespace { } }
    namespace Advertisements { internal static class Namespace { } }
    namespace EventSystems { internal static class Namespace { } }
}
