// Stand-in for the Unity engine's player loop: the registry of objects, one frame in Unity's order,
// scene loading from builders that the host registers, and Time, Input, PlayerPrefs, Debug, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        // The host's builders, one per build index.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroys = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<Repeat> invokes = new List<Repeat>();
        internal static int activeScene, pendingScene = -1;
        internal static AsyncOperation pendingLoad;
        static List<Component> awaking;
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
        static HashSet<GameObject> underMouse = new HashSet<GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            scenes.Clear(); destroys.Clear(); coroutines.Clear(); invokes.Clear(); touching.Clear(); underMouse.Clear();
            PlayerPrefs.values.Clear();
            SceneManager.sceneLoaded = null;
            pendingScene = -1;
            Time.time = 0;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.held = Input.wasHeld = false;
        }

        // A template kept out of the scene, for Instantiate.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name) { prefab = true };
            objects.Remove(go);
            return go;
        }

        public static IEnumerable<GameObject> Active() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        // A message to one script, as Unity sends it: a script without the method ignores it,
        // and an exception is logged without stopping the frame.
        static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            try { m?.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        static void SendAll(GameObject go, string name, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, name, args);
        }

        internal static void Awaken(Component c)
        {
            if (c.gameObject.prefab) return;
            if (awaking != null) { awaking.Add(c); return; }
            Send(c, "Awake");
            Send(c, "OnEnable");
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform) Kill(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            // Destroyed objects get only OnDisable in this stub; Unity also sends OnDestroy.
            SendAll(go, "OnDisable");
        }

        static void Destroys()
        {
            foreach (GameObject go in destroys.ToList()) Kill(go);
            destroys.Clear();
        }

        // Builds scene n with its fields wired, then runs Awake and OnEnable for all its objects.
        public static void Load(int n)
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && !go.kept) Kill(go);
            activeScene = n;
            awaking = new List<Component>();
            scenes[n]();
            List<Component> awake = awaking;
            awaking = null;
            foreach (Component c in awake) Awaken(c);
            Destroys();
            Debug.Log("Scene " + n + " loaded");
            SceneManager.sceneLoaded?.Invoke(new Scene { buildIndex = n }, LoadSceneMode.Single);
        }

        public static void Frame()
        {
            Time.time += Time.fixedDeltaTime;
            // Each frame advances a fixed 0.02 s, and Time.time ignores timeScale in this stub. In
            // Unity, deltaTime follows the real frame time and Time.time stops while timeScale is
            // 0.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;

            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }

            // Only pairs of CircleCollider2D raise OnTriggerEnter2D here, with no Rigidbody2D or
            // isTrigger needed and no OnTriggerExit2D. Unity needs a Rigidbody2D and a trigger
            // collider.
            CircleCollider2D[] colliders = Object.FindObjectsOfType<CircleCollider2D>();
            foreach (CircleCollider2D a in colliders)
            {
                foreach (CircleCollider2D b in colliders.Where(b => b.gameObject != a.gameObject && b.GetInstanceID() > a.GetInstanceID()))
                {
                    if (!a.Holds(b.transform.position, b.radius)) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }

            foreach (GameObject go in Active())
            {
                bool holds = go.components.Any(c => c is BoxCollider box && box.Holds(Input.mousePosition)
                    || c is CircleCollider2D circle && circle.Holds(Input.mousePosition, 0));
                if (holds)
                {
                    if (underMouse.Add(go)) SendAll(go, "OnMouseEnter");
                    SendAll(go, "OnMouseOver");
                }
                else if (underMouse.Remove(go))
                {
                    SendAll(go, "OnMouseExit");
                }
            }

            // Bodies move only by their velocity here, with no gravity, unlike Unity's dynamic
            // bodies.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;

            foreach (Repeat r in invokes.Where(r => !r.owner.gameObject.destroyed && Time.time >= r.next).ToList())
            {
                r.next += r.rate;
                Send(r.owner, r.method);
            }

            // FixedUpdate runs once per frame here; Unity runs it once per fixed step, which can
            // be zero or several times a frame.
            foreach (MonoBehaviour b in Behaviours()) if (b.gameObject.activeInHierarchy) Send(b, "FixedUpdate");
            foreach (MonoBehaviour b in Behaviours()) if (b.gameObject.activeInHierarchy) Send(b, "Update");

            // What a coroutine yields is ignored: each routine advances once a frame, so a
            // WaitForSeconds lasts one frame here, unlike in Unity.
            foreach (var c in coroutines.ToList())
                if (c.owner.gameObject.destroyed || !c.routine.MoveNext()) coroutines.Remove(c);

            Destroys();
            Input.wasHeld = Input.held;

            if (pendingScene >= 0)
            {
                int n = pendingScene;
                pendingScene = -1;
                Load(n);
                pendingLoad.isDone = true;
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // No touches here: the host sets the mouse's position and button.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held;
        internal static bool wasHeld;

        public static int touchCount => 0;
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost on Reset, while Unity keeps PlayerPrefs between
        /// runs.
        /// </summary>
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) { return values.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }

        // Loads at the end of this frame.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
            return Engine.pendingLoad = new AsyncOperation();
        }
    }
}
