// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the
// engine, only the members that src/ calls, kept to Unity's rules as far as the scripts rely on them.
// Nothing is drawn or played: sounds, URLs and Debug.Log are printed and kept in Engine.events.
// Engine is the host's part: it registers scene builders, runs frames and delivers triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builders of the scenes, by name; a switch drops the old objects and calls one.</summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> events = new List<string>();
        public static string scene;
        public static bool quit;
        internal static string pending;
        internal static AsyncOperation pendingAsync;
        static double time;
        static long frame;
        static bool building;
        static List<Later> later = new List<Later>();

        class Later
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double at;
            public long frame;
        }

        public static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>());

        public static void Log(string line)
        {
            events.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>One frame of the given real time; scaled time moves by it times Time.timeScale.</summary>
        public static void Frame(float realDelta)
        {
            if (pending != null || pendingAsync != null && pendingAsync.allowSceneActivation)
                Switch(pending ?? pendingAsync.scene);
            time += realDelta * Time.timeScale;
            frame++;
            var live = Behaviours().ToList();
            foreach (var b in live.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in live.Where(b => b.started && b.gameObject.activeInHierarchy))
                Send(b, "Update");
            foreach (var l in later.ToList())
            {
                if (time < l.at || frame <= l.frame || !later.Remove(l)) continue;
                if (l.routine != null) Step(l.owner, l.routine);
                else Send(l.owner, l.method);
            }
        }

        /// <summary>The other object walks into the target's trigger.</summary>
        public static void Trigger(GameObject target, Collider other)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                Send(b, "OnTriggerEnter", other);
        }

        static void Switch(string name)
        {
            pending = null;
            pendingAsync = null;
            objects = new List<GameObject>();
            later.Clear();
            scene = name;
            Log("scene " + name);
            building = true;
            scenes[name]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList())
                Enable(g);
        }

        internal static void Enable(GameObject g)
        {
            if (building) return;
            // Scripts get no Awake in this stub, unlike Unity, which calls Awake on a script
            // before its first OnEnable.
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                Send(b, "OnEnable");
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Enable(child.gameObject);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            later.Add(new Later { owner = owner, method = method, at = time + delay, frame = frame });

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Fault(owner, e);
                return;
            }
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            later.Add(new Later { owner = owner, routine = routine, at = time + wait, frame = frame });
        }

        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Fault(b, e.InnerException);
            }
        }

        static void Fault(MonoBehaviour b, Exception e) => Log(e.GetType().Name + " in " + b.GetType().Name + ": " + e.Message);
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends no OnDisable in this stub, unlike Unity, which calls OnDisable on the
        /// scripts of the object and of its active children.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Enable(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns a Coroutine that StopCoroutine
        /// can take; a routine here cannot be stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>What LookAt last turned this to face.</summary>
        public Transform facing;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only records the target in this stub, unlike Unity, which rotates the transform so its
        /// forward axis points at the target.
        /// </summary>
        public void LookAt(Transform target) => facing = target;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public static class PlayerPrefs
    {
        public static Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory here, unlike Unity, which keeps PlayerPrefs between runs of
        /// the game.
        /// </summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Engine.Log("open URL " + url);

        public static void Quit()
        {
            Engine.Log("quit");
            // Only sets a flag that the host checks, unlike Unity's player, which closes the
            // application.
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("Debug.Log: " + message);
    }

    public class AudioClip { public string name; }
    public class Texture { public string name; }
    public class Material { public Texture mainTexture; }
    public class Collider : Component { }

    public class AudioSource : Component
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) => Engine.Log("sound " + clip?.name);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The switch happens at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;

        /// <summary>The switch happens on a frame that finds allowSceneActivation true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.pendingAsync = new AsyncOperation { scene = sceneName };
    }
}
