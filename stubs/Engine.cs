// Stand-in for the Unity engine's object model and player loop (UnityEngine), not Unity itself:
// only the members the game's scripts call, with a plain frame loop that the start (example/) and
// the tests drive through Engine. No renderer and no physics: contacts come from Engine.Touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool dead;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Only a GameObject can be destroyed here: passing a component throws an
        /// InvalidCastException, where Unity removes just that component.
        /// </summary>
        public static void Destroy(Object o) => Engine.destroying.Add((GameObject)o);
        public static GameObject Instantiate(GameObject o) => Engine.Clone(o);
        public static GameObject Instantiate(GameObject o, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy is woken inside Clone before its position and rotation are
            // set, so its Awake and OnEnable still see the prefab's transform.
            GameObject copy = Engine.Clone(o);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => !g.asset && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        /// <summary>
        /// Takes only a GameObject, so a component argument throws here, while Unity keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        // Every object gets a RectTransform, so UI and world objects share one kind of transform.
        public Transform transform { get; } = new RectTransform();
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool on)
        {
            bool was = activeInHierarchy;
            active = on;
            if (was != activeInHierarchy)
                Engine.Activated(this, on);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        /// <summary>
        /// Searches inactive children too, unlike Unity's GetComponentInChildren, which skips them
        /// unless asked to include inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (Engine.Live(this))
                Engine.Wake(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so switching it sends no OnEnable or OnDisable here, as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal int frame;
        internal bool endOfFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    // Positions add up along the parents; rotation and scale stay each object's own.
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform { }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal int scene;
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.objects.SelectMany(g => g.components).OfType<T>().ToArray();
        /// <summary>
        /// Finds only what was put into Engine.resources; there are no Resources folders to load
        /// from.
        /// </summary>
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) ? o : null;
    }

    /// <summary>The stand-in's player loop: what Unity does between the scripts, driven by the start and the tests.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        /// <summary>Per-frame work outside the scripts (tweens); each returns false when it is done.</summary>
        public static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        public static double time;
        public static bool quit;
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation loadingScene;
        static int frameCount;
        static bool building;

        /// <summary>A prefab: an asset outside any scene, which gets no messages until it is instantiated.</summary>
        public static GameObject Asset(string name) => new GameObject(name) { asset = true };

        /// <summary>Calls a message method, private ones too, as Unity does.</summary>
        public static void Send(Component c, string message, params object[] args)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
                messages[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static bool Live(GameObject g) => !building && !g.asset && !g.dead && g.activeInHierarchy;

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
                Send(c, "OnEnable");
        }

        static IEnumerable<GameObject> ActiveTree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToArray().Where(t => t.gameObject.active).SelectMany(t => ActiveTree(t.gameObject)));

        internal static void Activated(GameObject g, bool on)
        {
            if (building || g.asset)
                return;
            foreach (GameObject o in ActiveTree(g).ToArray())
                foreach (Component c in o.components.ToArray())
                    if (on)
                        Wake(c);
                    else if (c is Behaviour b && b.enabled)
                        Send(c, "OnDisable");
            if (!on)
                routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            if (!r.routine.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            r.endOfFrame = r.routine.Current is WaitForEndOfFrame;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart. Any other yielded value, a
            // Coroutine included, resumes on the next frame, whereas Unity waits for a yielded
            // coroutine to finish.
            r.until = r.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine r in routines.ToArray())
                if (r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frameCount) && time + 1e-6 >= r.until && routines.Contains(r))
                    Advance(r);
        }

        static void Call(string message)
        {
            MonoBehaviour[] all = objects.ToArray().Where(Live).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in all.Where(b => !b.started))
                if (b.enabled && Live(b.gameObject))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in all)
                if (b.enabled && Live(b.gameObject))
                    Send(b, message);
        }

        /// <summary>One frame: FixedUpdate, Update, coroutines, tweens, end-of-frame coroutines, then destruction and scene loading.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            time += seconds;
            Time.deltaTime = seconds;
            // FixedUpdate runs once a frame with Time.deltaTime set to the frame's length, where
            // Unity runs it zero or more times a frame on a fixed timestep. No LateUpdate is sent.
            Call("FixedUpdate");
            Call("Update");
            Resume(false);
            foreach (Func<bool> tick in tickers.ToArray())
                if (!tick())
                    tickers.Remove(tick);
            Resume(true);
            foreach (GameObject g in destroying.ToArray())
                Kill(g);
            destroying.Clear();
            Input.keyUp = null;
            // Loading progress is fixed: it climbs by 0.3 a frame, capped at 0.9, and the frame
            // after it reaches 0.9 builds the scene and sets progress to 1 and isDone.
            if (loadingScene != null && loadingScene.progress < 0.9f)
                loadingScene.progress = Math.Min(0.9f, loadingScene.progress + 0.3f);
            else if (loadingScene != null)
            {
                AsyncOperation done = loadingScene;
                loadingScene = null;
                Load(done.scene);
                done.progress = 1;
                done.isDone = true;
            }
        }

        /// <summary>The physics reporting other's collider entering trigger's collider.</summary>
        public static void Touch(GameObject trigger, Collider other)
        {
            foreach (Component c in trigger.components.ToArray())
                Send(c, "OnTriggerEnter", other);
        }

        internal static AsyncOperation LoadAsync(int scene) => loadingScene = new AsyncOperation { scene = scene };

        /// <summary>Removes the scene's objects but those kept by DontDestroyOnLoad, builds the scene, then wakes its active objects.</summary>
        public static void Load(int scene)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.asset && !Root(g).kept)
                    Kill(g);
            List<GameObject> before = objects.ToList();
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            foreach (GameObject g in objects.Except(before).ToArray())
                if (Live(g))
                    foreach (Component c in g.components.ToArray())
                        Wake(c);
        }

        /// <summary>Ends everything, assets and kept objects too, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                Kill(g);
            routines.Clear();
            tickers.Clear();
            destroying.Clear();
            resources.Clear();
            loadingScene = null;
            time = 0;
            quit = false;
            Input.keyUp = null;
        }

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        static void Kill(GameObject g)
        {
            if (g.dead)
                return;
            if (Live(g))
                foreach (Component c in g.components.ToArray())
                    if (c is Behaviour b && b.enabled)
                        Send(c, "OnDisable");
            foreach (Component c in g.components.ToArray())
                if (c.awoken)
                    Send(c, "OnDestroy");
            foreach (Transform t in g.transform.children.ToArray())
                Kill(t.gameObject);
            g.dead = true;
            g.components.ForEach(c => c.dead = true);
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            routines.RemoveAll(r => r.owner.dead);
        }

        /// <summary>Copies an object, its components' field values and its children into the scene.</summary>
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Every instance field is copied, private and non-serialized ones too,
                            // where Unity copies only serialized state.
                            object v = f.GetValue(c);
                            f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object mapped) ? mapped : v);
                        }
            foreach (GameObject g in ActiveTree(copy).ToArray())
                if (Live(g))
                    foreach (Component c in g.components.ToArray())
                        Wake(c);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.rotation = source.transform.rotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform t in source.transform.children)
                Copy(t.gameObject, map).transform.SetParent(g.transform);
            return g;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene comes over a few frames; the start registers how each scene is built in Engine.scenes.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadAsync(sceneBuildIndex);
    }
}
