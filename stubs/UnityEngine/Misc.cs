// Stand-in for the rest of UnityEngine that the game's scripts call: time, input (set by the
// host), the camera, logging, PlayerPrefs (kept in a file the host names), placeholder sprites
// from Resources, renderers, the Animator (its animation events come from a table the host fills),
// audio and vibration (devices: they play nothing), settings, attributes and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape }

    /// <summary>Mouse and keys as the host sets them for the current frame.</summary>
    public static class Input
    {
        static bool down, up;
        static readonly List<KeyCode> keys = new List<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Any button other than 0 always reads false here, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static void SetMouse(Vector2 position, bool pressed, bool released)
        {
            mousePosition = position;
            down = pressed;
            up = released;
        }
        public static void PressKey(KeyCode key) { keys.Add(key); }
        internal static void Clear() { down = up = false; keys.Clear(); }
    }

    /// <summary>Screen points are world points.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 point) { return point; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing, while Unity draws the line in the Scene view for duration seconds.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    /// <summary>Keys kept in memory and written to the file the host opened on Save.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var pair in JsonNode.Parse(File.ReadAllText(file)).AsObject())
            {
                JsonValue v = pair.Value.AsValue();
                values[pair.Key] = v.TryGetValue(out int i) ? i : (object)v.GetValue<string>();
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (path == null) return;
            JsonObject o = new JsonObject();
            foreach (var pair in values) o[pair.Key] = pair.Value is int i ? JsonValue.Create(i) : JsonValue.Create((string)pair.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, o.ToJsonString());
        }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>A blank placeholder named after the path's last part.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            // Never null, while Unity returns null when no asset is at the path.
            return new T { name = path.Substring(path.LastIndexOf('/') + 1) };
        }
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, (float time, string function)> events = new Dictionary<string, (float, string)>();
        public float speed = 1;

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name)
        {
            if (events.TryGetValue(name, out var e))
                Engine.Schedule(e.time, this, () => gameObject.SendMessage(e.function));
        }
        /// <summary>The host's table: the animation a trigger starts calls function after time.</summary>
        public void AddEvent(string trigger, float time, string function) { events[trigger] = (time, function); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true until Stop, while Unity's isPlaying turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Stored but ignored, like Application.targetFrameRate: each frame lasts Engine.frameTime.
        /// </summary>
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string name) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int frame;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
