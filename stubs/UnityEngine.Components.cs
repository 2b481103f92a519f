// Stand-in for the Unity engine's services and built-in components: a plain replacement, not the
// engine. Nothing is drawn or played; each component only keeps what it is set to, for the host to show.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { Mouse0, Mouse1 }

    public static class Input
    {
        // For the host's side: the keys held in this frame, and where the mouse is.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogError(object message) { System.Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        // Set by the host's side; its StreamingAssets/ holds the level files.
        public static string dataPath { get; set; }
    }

    // Kept in a file in the data folder by Save, and read back by a later run.
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.dataPath, "PlayerPrefs.json"); } }

        static Store Prefs
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        internal static void Forget() { store = null; }

        public static int GetInt(string key) { return Prefs.Ints.TryGetValue(key, out int value) ? value : 0; }
        public static string GetString(string key) { return Prefs.Strings.TryGetValue(key, out string value) ? value : ""; }

        public static void SetInt(string key, int value)
        {
            Prefs.Strings.Remove(key);
            Prefs.Ints[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Prefs.Ints.Remove(key);
            Prefs.Strings[key] = value;
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
    }

    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class MeshRenderer : Behaviour { }
    public class SkinnedMeshRenderer : Behaviour { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        // For the host's side: the triggers set, in order (a new array each time, so clones keep their own).
        public string[] triggers = new string[0];

        public void SetTrigger(string name) { triggers = triggers.Append(name).ToArray(); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute { }
}
