// Stand-in for the Unity engine, not rebuilt: scene objects, components and the frame loop that the
// game's scripts use, with no physics engine, renderer or sound device. Engine is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject is handled, and it leaves the frame loop at once; Unity also destroys
        /// a component passed here, and it destroys objects only at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            if (go != null) Engine.Remove(go);
        }

        // Resources.Load builds a new inactive object on each call, so instantiating it places and
        // activates it.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // This returns the original itself, moved and activated, where Unity returns a new
            // copy and leaves the original unchanged.
            var go = (GameObject)original;
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
            return go;
        }

        // Scenes hold nothing here, so no object is destroyed on load.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Inactive children are included here; Unity's GetComponentsInChildren with no argument
        /// skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// A method name that no script on the object has is passed over silently; Unity's
        /// SendMessage by default reports an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
    }

    /// <summary>The host's side: Frame() runs one frame, Clear() starts a fresh scene.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void Frame()
        {
            foreach (var b in Live()) Begin(b);
            // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times,
            // depending on elapsed time.
            foreach (var b in Live()) if (Begin(b)) Call(b, "FixedUpdate");
            foreach (var rb in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody2D>())
                         .Where(r => !r.isKinematic).ToList())
            {
                rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
                rb.rotation += rb.angularVelocity * Time.fixedDeltaTime;
                rb.transform.rotation = Quaternion.Euler(0, 0, rb.rotation);
            }
            // Coroutines resume after the physics step and before Update here; Unity resumes
            // waiting coroutines after Update.
            foreach (var c in coroutines.ToList()) if (c.resumeAt <= Time.time && coroutines.Contains(c)) Resume(c);
            foreach (var b in Live()) if (Begin(b)) Call(b, "Update");
            Time.time += Time.fixedDeltaTime;
        }

        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            Time.time = 0;
            SceneManagement.SceneManager.Clear();
            CnControls.CnInputManager.Clear();
            Billing.Store.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        }

        // Start comes once, before a script's first FixedUpdate or Update; false when it can't run.
        static bool Begin(MonoBehaviour b)
        {
            if (Alive(b) && !b.started) { b.started = true; Call(b, "Start"); }
            return Alive(b);
        }

        static bool Alive(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject);
        }

        internal static void Remove(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>())
            {
                objects.Remove(t.gameObject);
                coroutines.RemoveAll(c => c.owner.gameObject == t.gameObject);
            }
            go.transform.parent = null;
        }

        internal static void Awaken(GameObject go)
        {
            foreach (var c in go.components.ToList()) Awaken(c);
            foreach (var t in go.transform.children.ToList()) if (t.gameObject.activeSelf) Awaken(t.gameObject);
        }

        internal static void Awaken(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var c = new Routine { owner = owner, body = body };
            coroutines.Add(c);
            Resume(c);
        }

        static void Resume(Routine c)
        {
            if (!c.owner.gameObject.activeInHierarchy || !c.body.MoveNext()) { coroutines.Remove(c); return; }
            var wait = c.body.Current as WaitForSeconds;
            c.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
        }

        // A message is found by name on the script's class or its bases, private ones included.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m;
            if (!messages.TryGetValue((b.GetType(), name), out m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                messages[(b.GetType(), name)] = m;
            }
            if (m != null)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts a fixed 0.02 s here, so deltaTime equals fixedDeltaTime; in Unity,
        /// deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();

        /// <summary>The host registers how the prefab under a path is built.</summary>
        public static void Register(string path, Action<GameObject> build) { prefabs[path] = build; }

        public static Object Load(string path)
        {
            Action<GameObject> build;
            if (prefabs.TryGetValue(path, out build))
            {
                var go = new GameObject(Path.GetFileName(path));
                go.SetActive(false);
                build(go);
                return go;
            }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}
