// Stand-in for the Unity engine (UnityEngine and its Audio, SceneManagement and Analytics parts):
// not the engine, only the members that the game's scripts and the start program call. Engine at the
// end plays the part of Unity's player: it wakes the objects of a loaded scene, runs frames, timers
// and coroutines, and passes messages to scripts. What a phone would show or do is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("play")]
[assembly: InternalsVisibleTo("tests")]

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null and tests false.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity delays destruction to the end of the frame, calls OnDestroy and also destroys a
        /// component passed in. Here a GameObject goes at once with only OnDisable, and any other
        /// Object is left alone.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();
        /// <summary>
        /// Unity accepts a component and keeps its GameObject; this cast throws for anything but a
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        internal bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !Engine.building) Engine.Activate(this, value);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Unity runs Awake and OnEnable at once for a script added to an active object. Here
        /// neither is sent, though Engine.Frame still sends Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Active objects only, as Unity finds them.
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal T InChildren<T>() where T : class => !activeInHierarchy ? null
            : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.InChildren<T>()).FirstOrDefault(t => t != null);

        internal void Remove()
        {
            if (destroyed) return;
            if (activeInHierarchy) Engine.Activate(this, false);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            all.Remove(this);
            transform.children.ToList().ForEach(c => c.gameObject.Remove());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.InChildren<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position. This one keeps localPosition, so the
            // world position moves with the new parent.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        /// <summary>
        /// Unity's Transform.Find also takes paths with '/'; this one matches only the exact name
        /// of a direct child.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }

    public struct Rect { public float height; }

    public class RectTransform : Component { public Rect rect; }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { owner = this, left = time, method = methodName });
        /// <summary>
        /// Unity stops an object's coroutines when the object is deactivated and returns a
        /// Coroutine. Here nothing is returned, and a coroutine runs on while its object is
        /// inactive until the owner is destroyed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Timer { owner = this, routine = routine });
        public static void print(object message) => Debug.Log(message);
    }

    public class Collider : Component { }
    public class Rigidbody : Component { }

    public class Animator : Component
    {
        internal Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public void SetTrigger(string name) => flags[name] = true;
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1, pitch = 1;
        public void Play() => Console.WriteLine($"sound: play {clip?.name} volume {volume:0.00} pitch {pitch:0.00}");
        public void Pause() => Console.WriteLine($"sound: pause {clip?.name} volume {volume:0.00} pitch {pitch:0.00}");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color cyan => new Color(0, 1, 1, 1);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int height => 1920;
    }

    public struct Touch { public TouchPhase phase; }
    public enum TouchPhase { Moved }

    // The start program sets this state for a frame.
    public static class Input
    {
        internal static bool buttonDown, button;
        internal static float mouseX;
        internal static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Both ignore the button number, unlike Unity, where each mouse button has its own state.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => buttonDown;
        public static bool GetMouseButton(int button) => Input.button;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;
    }

    // No renderer: a perspective camera at the origin looking along z, on a 1080 x 1920 screen with
    // x = 0 in its middle; at depth 10, 100 pixels a world unit.
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 1000 / p.z + 540, p.y * 1000 / p.z, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 540) * p.z / 1000, p.y * p.z / 1000, p.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / 1080, p.y / Screen.height, p.z);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public class HideInInspector : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class Tooltip : Attribute { public Tooltip(string tooltip) { } }
    public class Header : Attribute { public Header(string header) { } }
    public class Range : Attribute { public Range(float min, float max) { } }

    // Unity's player loop, for the start program.
    internal static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public float left;
            public bool realtime;
            public string method;
            public IEnumerator routine;
        }

        internal static List<Timer> timers = new List<Timer>();
        internal static bool building;

        // A fresh launch: nothing left of an earlier run.
        internal static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            GameObject.all.Clear();
            timers.Clear();
            PlayerPrefs.ints.Clear();
            Time.timeScale = 1;
        }

        // Runs a coroutine to its next yield, then waits for what it yielded.
        internal static void Step(Timer t)
        {
            if (!t.routine.MoveNext()) return;
            t.realtime = t.routine.Current is WaitForSecondsRealtime;
            t.left = t.routine.Current is WaitForSeconds w ? w.seconds : t.routine.Current is WaitForSecondsRealtime r ? r.seconds : 0;
            timers.Add(t);
        }

        // Awake (once) and OnEnable, or OnDisable, for an object that became active or inactive, and its children.
        internal static void Activate(GameObject go, bool on)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.destroyed) return;
                if (on && !b.awoken) { b.awoken = true; Message(b, "Awake"); }
                if (b.enabled && b.awoken && !go.destroyed) Message(b, on ? "OnEnable" : "OnDisable");
            }
            foreach (var c in go.transform.children.ToList())
                if (c.gameObject.activeSelf) Activate(c.gameObject, on);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            var due = timers.ToList();
            var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live)
                if (!b.started && Live(b)) { b.started = true; Message(b, "Start"); }
            foreach (var b in live)
                if (Live(b)) Message(b, "Update");
            foreach (var t in due)
            {
                if (t.owner.destroyed) { timers.Remove(t); continue; }
                t.left -= t.realtime ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.left > 0) continue;
                timers.Remove(t);
                if (t.routine == null) Message(t.owner, t.method);
                else Step(t);
            }
        }

        // Calls a script's method by name, public or not, as Unity sends its messages; false if it has none.
        internal static bool Message(MonoBehaviour b, string method, object arg = null)
        {
            var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) return false;
            var p = m.GetParameters();
            if (arg is string s && p[0].ParameterType != typeof(string)) arg = Convert.ChangeType(s, p[0].ParameterType);
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { arg }, null); }
            catch (Exception e) { Console.WriteLine(e); }
            return true;
        }

        internal static bool Message(GameObject go, string method, object arg = null)
        {
            bool any = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) any |= Message(b, method, arg);
            return any;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.Analytics { }

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // Scenes are not written: the start program registers a builder for each build index.
        internal static Dictionary<int, (string name, Action build)> builders = new Dictionary<int, (string, Action)>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Unity finishes LoadScene in the next frame. Here the old scene goes, and the new one is
        /// built and activated, before the call returns.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!builders.TryGetValue(sceneBuildIndex, out var scene))
            {
                Console.WriteLine("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return;
            }
            foreach (var g in GameObject.all.Where(g => g.transform.parent is null && !g.kept).ToList()) g.Remove();
            active = new Scene { buildIndex = sceneBuildIndex, name = scene.name };
            int first = GameObject.all.Count;
            Engine.building = true;
            scene.build();
            Engine.building = false;
            foreach (var g in GameObject.all.Skip(first).Where(g => g.transform.parent is null && g.activeSelf).ToList())
                Engine.Activate(g, true);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Image : Component
    {
        float fill = 1;
        public Color color;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }

    public class Slider : Component { }
}
