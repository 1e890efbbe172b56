// Stand-in for the game engine's player loop: scene objects, messages by name (Awake, OnEnable,
// Start, Update, LateUpdate, OnTriggerEnter2D), Invoke and coroutines, physics of Rigidbody2D and
// circle triggers, Destroy, scene loads, and the lines it prints for what a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal class Pending
        {
            public MonoBehaviour owner; public string method; public float due;
            public Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<GameObject, float>> removals = new List<KeyValuePair<GameObject, float>>();
        static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frameCount;
        static double clock;
        static string sceneToLoad;

        /// <summary>While true, objects are being built: no message is sent until EndLoading.</summary>
        public static bool Loading;
        /// <summary>Builds the named scene (the host's part).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Where printed lines go.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Print(string line) { Output(line); }

        /// <summary>Removes every object, kept ones too, and starts time again.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects) Gone(o);
            objects.Clear(); invokes.Clear(); routines.Clear(); removals.Clear(); tickers.Clear(); touching.Clear();
            clock = 0; Time.time = 0f; Time.timeScale = 1f; sceneToLoad = null;
        }

        /// <summary>Sends Awake and OnEnable to every active behaviour built since Loading was set.</summary>
        public static void EndLoading()
        {
            Loading = false;
            foreach (GameObject o in objects.ToList())
                if (o.activeInHierarchy) Activate(o);
        }

        /// <summary>Takes the object out of the scene: Instantiate copies it in.</summary>
        public static GameObject Prefab(GameObject obj) { objects.Remove(obj); return obj; }

        public static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name); }
        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>Called each frame until it returns false.</summary>
        public static void AddTicker(Func<bool> ticker) { tickers.Add(ticker); }

        public static void LoadScene(string name) { sceneToLoad = name; }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60f); i++) Frame(1f / 60f);
        }

        public static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            List<MonoBehaviour> live = Active<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
                if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "Update");

            foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Send(p.owner, p.method);
            }
            foreach (Routine r in routines.ToList())
                if (r.frame < frameCount && r.wake <= Time.time && routines.Contains(r)) Step(r);
            foreach (Func<bool> ticker in tickers.ToList())
                if (!ticker()) tickers.Remove(ticker);

            // Physics runs once a frame, after Update, coroutines and tickers, using that frame's
            // deltaTime, and no FixedUpdate is ever sent. Unity, by contrast, simulates in fixed
            // steps and calls FixedUpdate before Update.
            Physics();
            foreach (MonoBehaviour b in Active<MonoBehaviour>()) Send(b, "LateUpdate");

            foreach (var removal in removals.Where(r => r.Value <= Time.time).ToList())
            {
                removals.Remove(removal);
                Remove(removal.Key);
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject o in objects.Where(o => !Root(o).kept).ToList()) Remove(o);
                Print("scene " + scene);
                Loading = true;
                SceneBuilder(scene);
                EndLoading();
            }
        }

        static GameObject Root(GameObject o) { return o.transform.parent == null ? o : Root(o.transform.parent.gameObject); }
        static bool Alive(MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }
        /// <summary>The components of that kind on active objects, as they stand now.</summary>
        static List<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            for (Type type = target.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Any | BindingFlags.DeclaredOnly);
                if (method == null || method.GetParameters().Length != args.Length) continue;
                try { method.Invoke(target, args); }
                catch (TargetInvocationException e) { Print("error " + target.GetType().Name + "." + message + ": " + e.InnerException); }
                return;
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject obj)
        {
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList())
                if (obj.activeInHierarchy && b) Wake(b);
            foreach (Transform child in obj.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        /// <summary>Coroutines end with their object's deactivation.</summary>
        internal static void Deactivated() { routines.RemoveAll(r => !Alive(r.owner)); }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Print("error " + r.owner.GetType().Name + ": " + e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frameCount;
            r.wake = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        static void Physics()
        {
            // Bodies move only by their velocity, with no gravity, unlike Unity, where a dynamic
            // Rigidbody2D with its default gravity scale falls.
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            List<Collider2D> colliders = Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two overlapping circles trigger here, with no Rigidbody2D or trigger
                    // flag needed, and only OnTriggerEnter2D is sent. Unity needs a Rigidbody2D on
                    // one side and also sends OnTriggerStay2D and OnTriggerExit2D.
                    if (Vector2.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        internal static void Destroy(GameObject obj, float due) { removals.Add(new KeyValuePair<GameObject, float>(obj, due)); }

        static void Remove(GameObject obj)
        {
            // No OnDisable or OnDestroy is sent to the removed scripts, unlike Unity.
            if (obj.destroyed) return;
            foreach (Transform child in obj.transform.children.ToList()) Remove(child.gameObject);
            obj.transform.parent = null;
            objects.Remove(obj);
            Gone(obj);
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, obj));
            invokes.RemoveAll(p => ReferenceEquals(p.owner.gameObject, obj));
        }

        static void Gone(GameObject obj)
        {
            obj.destroyed = true;
            foreach (Component c in obj.components) c.destroyed = true;
        }

        /// <summary>An active copy of one object, its components and their fields; fields that
        /// pointed at the original or its components point at the copy's.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            // Only this one object is copied, not its children, unlike Unity's Instantiate, which
            // copies the whole hierarchy.
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = false };
            var map = new Dictionary<Object, Object> { { source, copy }, { source.transform, copy.transform } };
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = c.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) { b.awoken = false; b.started = false; }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Component clone in copy.components)
                for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(Any | BindingFlags.DeclaredOnly))
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out Object mapped))
                            field.SetValue(clone, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.activeSelf = source.activeSelf;
            if (copy.activeSelf && !Loading) Activate(copy);
            return copy;
        }
    }
}
