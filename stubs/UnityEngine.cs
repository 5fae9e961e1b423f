// Stand-in for the Unity engine, not Unity itself: only the members that this project's scripts
// call, and Engine, the part of Unity's player loop that a host (the example, the tests) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public GameObject gameObject;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : MonoBehaviour
        {
            return components.Find(c => c is T) as T;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Set by the host.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static AsyncOperation LoadLevelAsync(string scene)
        {
            AsyncOperation operation = new AsyncOperation(scene);
            Engine.loads.Add(operation);
            return operation;
        }
    }

    public class YieldInstruction
    {
        // Whether a coroutine that yielded this at time `since` waits on.
        internal virtual bool KeepWaiting(float since) { return false; }
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }

        internal override bool KeepWaiting(float since) { return Time.time - since < seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly string scene;
        readonly float start = Time.time;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal AsyncOperation(string scene) { this.scene = scene; }

        // No scene exists here: progress rises with time to 0.9, as Unity's does before activation,
        // and the frame after it is done.
        internal void Step()
        {
            if (progress >= 0.9f)
            {
                isDone = true;
                progress = 1;
                Debug.Log("Loaded scene " + scene);
            }
            else
            {
                progress = Math.Min(0.9f, (Time.time - start) * 1.8f);
            }
        }

        internal override bool KeepWaiting(float since) { return !isDone; }
    }

    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        // { text, error }, set at once when the request has ended.
        volatile string[] reply;

        public WWW(string url) { Get(url); }

        async void Get(string url)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                string body = await response.Content.ReadAsStringAsync();
                reply = new[] { body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase };
            }
            catch (Exception e)
            {
                reply = new[] { "", e.Message };
            }
        }

        public bool isDone { get { return reply != null; } }
        public string text { get { return isDone ? reply[0] : ""; } }
        public string error { get { return isDone ? reply[1] : null; } }

        internal override bool KeepWaiting(float since) { return !isDone; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        // Set by the host: the mouse stays where it was put, a press holds for the next frame only.
        public static Vector3 mousePosition;
        public static KeyCode? keyDown;
        public static int mouseButtonDown = -1;

        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
        public static bool GetMouseButtonDown(int button) { return mouseButtonDown == button; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    // The Android device is not here: these stand for its Java objects and log each call.
    public class AndroidJavaObject
    {
        readonly string path;

        internal AndroidJavaObject(string path) { this.path = path; }

        public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(path + "." + field); }

        public void Call(string method, params object[] args) { Debug.Log("Android: " + path + "." + method + "(" + string.Join(", ", args) + ")"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>
    /// The engine's part that a host drives: Frame() is one pass of Unity's player loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<(IEnumerator routine, YieldInstruction wait, int frame, float since)> routines = new List<(IEnumerator, YieldInstruction, int, float)>();
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static int frameCount;

        public static void Frame()
        {
            frameCount++;
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = now - Time.time;
            Time.time = now;
            loads.ForEach(operation => operation.Step());
            loads.RemoveAll(operation => operation.isDone);
            Send("FixedUpdate");
            Send("Update");
            foreach (var r in routines.ToArray())
            {
                if (r.frame < frameCount && (r.wait == null || !r.wait.KeepWaiting(r.since)))
                {
                    routines.Remove(r);
                    Resume(r.routine);
                }
            }
            Input.keyDown = null;
            Input.mouseButtonDown = -1;
        }

        // Calls the method of that name, private as in Unity, on each component of the active objects.
        static void Send(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour component in go.components.ToArray())
                {
                    if (go.activeSelf)
                    {
                        component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
                    }
                }
            }
        }

        // Runs a coroutine to its next yield; null waits a frame, a YieldInstruction as it says.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, routine.Current as YieldInstruction, frameCount, Time.time));
            }
        }

        // Forgets every object, coroutine, load, stored pref and network setting.
        public static void Reset()
        {
            objects.Clear();
            loads.Clear();
            routines.Clear();
            PlayerPrefs.DeleteAll();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
