// Stand-in for the Unity player's own loop: the scenes a host registers, the lifecycle messages
// (found by name, private ones too), frames of 0.02 s, coroutines, delayed destroys, scene loads,
// Time, SceneManager and Application. EngineHost holds the hooks that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<GameObject> unawoken = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
        internal static string pendingScene;

        public static string sceneName { get; private set; }

        /// <summary>False once Application.Quit is called.</summary>
        public static bool running { get; internal set; }

        /// <summary>The host's code that builds the named scene's objects and sets their fields.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>Starts the player afresh, as a new run: no objects, time 1, no ads, then loads the scene.</summary>
        public static void Start(string firstScene)
        {
            scene.Clear();
            unawoken.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingScene = null;
            Time.timeScale = 1;
            Time.time = 0;
            Time.frameCount = 0;
            Advertisement.Reset();
            running = true;
            Load(firstScene);
        }

        /// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            scene.Remove(go);
            unawoken.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        /// <summary>
        /// One frame: Start where it is due, FixedUpdate and a physics step unless time is frozen,
        /// Update, coroutines, then delayed destroys and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                behaviours.ForEach(b => Send(b, "FixedUpdate"));
                Rigidbody2D.Step();
            }
            behaviours.ForEach(b => Send(b, "Update"));
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                Remove(due.target);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        internal static IEnumerable<GameObject> Live() => scene.Where(g => g.activeInHierarchy);

        internal static void Add(GameObject go)
        {
            scene.Add(go);
            unawoken.Add(go);
        }

        internal static bool InScene(GameObject go) => scene.Contains(go);

        internal static void Destroy(GameObject go, float delay) => destroys.Add((go, Time.time + delay));

        static void Remove(GameObject go)
        {
            scene.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        static void Load(string name)
        {
            foreach (GameObject go in scene.Where(g => !Root(g).kept).ToList())
            {
                scene.Remove(go);
            }
            sceneName = name;
            builders[name]();
            SendAwake();
        }

        static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

        static void SendAwake()
        {
            // Awake reaches only objects made since the last send, at a scene load or an
            // Instantiate, and an object that is inactive at that moment never gets it; Unity
            // sends Awake as a component is added, and to an inactive object when it is first
            // activated.
            List<GameObject> made = unawoken.Where(g => g.activeInHierarchy).ToList();
            unawoken.Clear();
            foreach (MonoBehaviour behaviour in made.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, "Awake");
            }
        }

        internal static void Send(MonoBehaviour target, string message, params object[] args) =>
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void SendToAll(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, args);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutine.Step();
            if (!coroutine.done)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    // Every declared field is copied, private and unserialized ones too, whereas
                    // Unity's Instantiate copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                        {
                            value = mapped;
                        }
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            SendAwake();
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray())
            {
                tag = original.tag,
                activeSelf = original.activeSelf,
            };
            copies[original] = copy;
            for (int i = 0; i < copy.components.Count; i++)
            {
                copies[original.components[i]] = copy.components[i];
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waitingFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs to the next yield when what it waits for is over; stops with its object.</summary>
        internal void Step()
        {
            if (!EngineHost.InScene(owner.gameObject) || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (Time.time < resumeAt || waitingFor is Coroutine inner && !inner.done)
            {
                return;
            }
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            waitingFor = routine.Current;
            if (waitingFor is WaitForSeconds wait)
            {
                resumeAt = Time.time + wait.seconds;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>Scaled seconds since the start: frozen while timeScale is 0.</summary>
        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
        /// <summary>
        /// A fixed 0.02 s scaled by timeScale, unlike Unity, where deltaTime follows the real
        /// duration of each frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        /// <summary>
        /// Derived from the frame count here, unlike Unity, which measures real time.
        /// </summary>
        public static float realtimeSinceStartup => frameCount * 0.02f;
    }

    public static class Application
    {
        /// <summary>
        /// Only clears running, so play stops when the host stops calling Frame; in Unity, Quit
        /// closes the player.
        /// </summary>
        public static void Quit() => EngineHost.running = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
    }
}
