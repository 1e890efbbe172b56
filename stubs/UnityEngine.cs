// Stand-in for the game engine's UnityEngine namespace: the objects, components, maths, time and
// services the game's scripts call, with the frame loop in EngineLoop.cs. Not the engine: nothing
// is drawn or played; what a player would see or hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum SystemLanguage { English, Korean }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = !a, bGone = !b;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            GameObject copy = EngineLoop.Clone(source, position, rotation);
            return original is Component ? copy.GetComponent(original.GetType()) : copy;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) EngineLoop.Destroy(obj is Component c ? c.gameObject : (GameObject)obj, Time.time + t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component c ? c.gameObject : (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool kept;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour b && activeInHierarchy && !EngineLoop.Loading && EngineLoop.objects.Contains(this)) EngineLoop.Wake(b);
            return component;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Inactive children are searched here too. Unity's GetComponentInChildren skips inactive
        /// objects unless told to include them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            return own != null ? own : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!EngineLoop.Loading && EngineLoop.objects.Contains(this)) EngineLoop.Print(name + (value ? " shown" : " hidden"));
            if (!was && activeInHierarchy) EngineLoop.Activate(this);
            if (was && !value) EngineLoop.Deactivated();
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that nothing uses gives an empty array here, whereas Unity throws for a tag that
        /// is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    /// <summary>Positions are kept in world space; children move with their parent.</summary>
    public class Transform : Component
    {
        private Vector3 _position;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// This is a plain field here, so changing it does not turn or move the children as it
        /// would in Unity. localScale does not reach them either.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            get { return _position; }
            set
            {
                Vector3 delta = value - _position;
                _position = value;
                foreach (Transform child in children) child.position += delta;
            }
        }
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Pending(this, methodName, Time.time + time)); }
        public Coroutine StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)GetType().GetMethod(methodName, EngineLoop.Any).Invoke(this, null);
            EngineLoop.StartRoutine(this, routine);
            return new Coroutine();
        }
    }

    public class Coroutine { }
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class AudioSource : Component
    {
        public float pitch = 1f;
        public bool mute;
        public bool isPlaying;
        public void Play()
        {
            isPlaying = true;
            if (!mute) EngineLoop.Print("sound " + gameObject.name);
        }
        public void Stop()
        {
            if (isPlaying && !mute) EngineLoop.Print("sound " + gameObject.name + " stopped");
            isPlaying = false;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A circle of the given radius around its object.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    /// <summary>An orthographic camera: 108 pixels a unit on a 1920 x 1080 screen.</summary>
    public class Camera : Component
    {
        public static Camera main
        {
            get { GameObject camera = GameObject.FindGameObjectWithTag("MainCamera"); return camera == null ? null : camera.GetComponent<Camera>(); }
        }
        /// <summary>
        /// The returned z is the point's own z, whereas Unity returns the point's distance from the
        /// camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * 108f + 960f, offset.y * 108f + 540f, position.z);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        /// <summary>
        /// max is never returned here, whereas Unity's float Range includes both ends.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            // The language comes from the LANG environment variable here, not from the device as
            // in Unity. A value starting with "ko" gives Korean, and anything else gives English.
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
        }
        public static void OpenURL(string url) { EngineLoop.Print("url " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineLoop.Print("log " + message); }
        public static void LogError(object message) { EngineLoop.Print("error " + message); }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public const float Deg2Rad = 0.01745329f;
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Abs(float f) { return Math.Abs(f); }
    }
}
