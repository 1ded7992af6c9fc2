//  Stands in for the Unity engine: the frame loop, coroutines, scene loading and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does between frames. The host registers scene builders, presses keys and
    /// runs simulated seconds; tests start each case from Reset.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, while Unity's deltaTime varies with the real
        /// frame time.
        /// </summary>
        public const float deltaTime = 0.02f;

        internal static List<GameObject> _objects = new List<GameObject>();
        internal static List<Component> _pending = new List<Component>();
        internal static int _frame;
        internal static KeyCode _pressed;
        internal static KeyCode _down;

        static readonly List<Coroutine> _routines = new List<Coroutine>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();
        internal static string _nextScene;

        public static void AddScene(string name, Action builder)
        {
            _scenes[name] = builder;
        }

        public static void PressKey(KeyCode key)
        {
            _pressed = key;
        }

        //  Runs the frames of that many simulated seconds, at least one.
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / deltaTime));
            for (int i = 0; i < frames; i++)
                Frame();
        }

        //  Destroys every object, kept or not, and forgets frames, prefs, keys and the scene to load.
        public static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
                Object.Destroy(go);
            _pending.Clear();
            _routines.Clear();
            _frame = 0;
            _pressed = _down = KeyCode.None;
            _nextScene = null;
            PlayerPrefs._prefs.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Random._random = new System.Random(0);
        }

        static void Frame()
        {
            _down = _pressed;
            _pressed = KeyCode.None;
            Wake();

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in _objects.ToArray())
                foreach (Component c in go._components.ToArray())
                    if (c is MonoBehaviour mb && mb._awoken && mb.enabled && go.activeInHierarchy)
                        live.Add(mb);

            foreach (MonoBehaviour mb in live)
                if (!mb._started && !mb._destroyed)
                {
                    mb._started = true;
                    Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in live)
                if (!mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    Send(mb, "Update");

            // Coroutines here stop only when their owner is destroyed; Unity also stops them when
            // the owner's object is deactivated.
            foreach (Coroutine routine in _routines.ToArray())
                if (routine._owner._destroyed)
                    _routines.Remove(routine);
                else if (routine._resumeFrame <= _frame && _routines.Contains(routine))
                    Step(routine);

            _frame++;
            _down = KeyCode.None;

            if (_nextScene != null)
                Load();
        }

        static void Load()
        {
            string scene = _nextScene;
            _nextScene = null;
            foreach (GameObject go in _objects.ToArray())
                if (go.transform.parent == null && !go._keep)
                    Object.Destroy(go);

            _scenes[scene]();
            Wake();
            Console.WriteLine("[Scene] " + scene);
        }

        //  Awake then OnEnable for every new component whose object is active.
        static void Wake()
        {
            for (int i = 0; i < _pending.Count;)
            {
                Component c = _pending[i];
                if (!c._destroyed && !c.gameObject.activeInHierarchy)
                {
                    i++;
                    continue;
                }
                _pending.RemoveAt(i);
                if (c._destroyed)
                    continue;
                c._awoken = true;
                Send(c, "Awake");
                if (c is Behaviour b && b.enabled)
                    Send(c, "OnEnable");
            }
        }

        //  New components get Awake and OnEnable from Wake; the others only OnEnable.
        internal static void Enable(GameObject go)
        {
            Behaviour[] enabled = Array.FindAll(go.GetComponentsInChildren<Behaviour>(false), b => b._awoken && b.enabled);
            Wake();
            foreach (Behaviour b in enabled)
                Send(b, "OnEnable");
        }

        //  Engine messages are found by name on the script's class or its bases, private ones too.
        internal static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour mb))
                return;

            string key = c.GetType().FullName + "." + message;
            if (!_messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _messages[key] = method;
            }

            object result = method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
            if (result is IEnumerator routine)
                StartCoroutine(mb, routine);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { _owner = owner, _routine = routine };
            _routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            _routines.RemoveAll(routine => routine._owner == owner);
        }

        //  Runs the coroutine up to its next yield: null waits a frame, WaitForSeconds its time.
        static void Step(Coroutine coroutine)
        {
            if (!coroutine._routine.MoveNext())
            {
                _routines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine._routine.Current as WaitForSeconds;
            // Waits are rounded to whole frames, at least one: WaitForSeconds(0.5f) resumes 25
            // frames later and WaitForSeconds(0.01f) after 1, whereas Unity waits by elapsed time.
            int frames = wait == null ? 1 : Math.Max(1, (int)Math.Round(wait._seconds / deltaTime));
            coroutine._resumeFrame = _frame + frames;
        }

        internal static Object LoadResource(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string extension in new[] { ".csv", ".txt" })
                if (File.Exists(file + extension))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + extension) };

            if (!File.Exists(file + ".prefab"))
                return null;

            //  The art is missing: a prefab is a blank object outside the scene.
            GameObject prefab = new GameObject(Path.GetFileName(path));
            _objects.Remove(prefab);
            _pending.Remove(prefab.transform);
            return prefab;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal int _resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }

        //  The scene is built at the end of the frame, after the old one is destroyed.
        public static void LoadLevel(string name)
        {
            Engine._nextScene = name;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.LoadResource(path);
        }
    }

    /// <summary>
    /// Values live only in memory and are cleared by Engine.Reset; Unity's PlayerPrefs are saved
    /// and survive restarts.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            _prefs[key] = value;
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        //  True in the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && Engine._down == key;
        }
    }

    /// <summary>
    /// Width and height can be set here and start at 1080 by 1920; in Unity they are read-only and
    /// come from the device.
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float time
        {
            // Time is counted in frames since Engine.Reset, not by the real clock: after 50 frames
            // it reads 1.0.
            get { return Engine._frame * Engine.deltaTime; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
