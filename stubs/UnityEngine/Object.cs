// Stand-in for the game engine (UnityEngine): objects, components and their life cycle.
// No rendering: the objects, their transforms and their scripts are real, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return instanceId; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Host.Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { Host.Destroy(o, t); }
        public static void DestroyObject(Object o) { Host.Destroy(o, 0f); }
        public static void DestroyObject(Object o, float t) { Host.Destroy(o, t); }
        public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original, null, null); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray())
                .ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isPrefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Host.AddRoot(this); }
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            components.Add(new Transform { gameObjectRef = this });
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (isPrefab || destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return transform.root.gameObject.inScene;
            }
        }
        internal bool inScene;

        internal bool changingActive;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            if (changingActive)
            {
                Debug.LogError("GameObject is already being activated or deactivated: " + name);
                return;
            }
            List<MonoBehaviour> running = !value && activeInHierarchy ? Host.Running(this) : null;
            activeSelfFlag = value;
            if (running != null) Host.Deactivate(this, running);
            if (value && activeInHierarchy) Host.Activated(this);
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform t in transform.Subtree()) t.gameObject.activeSelfFlag = t.gameObject == this ? activeSelfFlag : value;
            SetActive(value);
        }

        /// <summary>
        /// An undefined tag just compares unequal here, where Unity logs an error for it.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }
        public Renderer renderer { get { return Host.Ensure<Renderer>(this); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Host.NewComponent(this, type);
            if (activeInHierarchy) Host.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return (Component)GetComponentsInChildren(type, false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return transform.Subtree(includeInactive).SelectMany(t => t.gameObject.components)
                .Where(type.IsInstanceOfType).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) received |= Host.Call(c, method, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
        /// <summary>
        /// The options argument is ignored, because every object is sent DontRequireReceiver. So no
        /// error is logged when nothing receives the message, unlike Unity with RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string method, object value, SendMessageOptions options)
        {
            foreach (Transform t in transform.Subtree(false).ToArray())
                t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            // A leading slash is only stripped here, so "/A" also matches an A that has a parent,
            // where Unity limits such a path to root objects.
            if (name.StartsWith("/")) name = name.Substring(1);
            string[] path = name.Split('/');
            foreach (GameObject g in Host.AllObjects())
            {
                if (!g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = path.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == path[i];
                }
                if (ok) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

        public Renderer renderer { get { return Host.Ensure<Renderer>(gameObjectRef); } }
        public AudioSource audio { get { return gameObjectRef.GetComponent<AudioSource>(); } }
        public Camera camera { get { return gameObjectRef.GetComponent<Camera>(); } }
        public Collider collider { get { return gameObjectRef.GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return gameObjectRef.GetComponent<ParticleSystem>(); } }

        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
        public void SendMessage(string method) { gameObjectRef.SendMessage(method); }
        public void SendMessage(string method, object value) { gameObjectRef.SendMessage(method, value); }
        public void SendMessage(string method, object value, SendMessageOptions options) { gameObjectRef.SendMessage(method, value, options); }
        public bool CompareTag(string t) { return gameObjectRef.tag == t; }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObjectRef != null && gameObjectRef.activeInHierarchy && awoken)
                    Host.Call(this, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
        internal bool awoken, started;
        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
        internal readonly Dictionary<string, float> repeatRates = new Dictionary<string, float>();

        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            IEnumerator e = Host.Invoke(this, method, value) as IEnumerator;
            return e == null ? null : Host.StartCoroutine(this, e, method);
        }
        public void StopCoroutine(string method) { foreach (Coroutine c in coroutines.Where(c => c.method == method).ToArray()) c.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.Where(c => c.root == routine).ToArray()) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string method, float time) { invokes.Add(new KeyValuePair<string, float>(method, Time.time + time)); }
        public void InvokeRepeating(string method, float time, float rate)
        {
            repeatRates[method] = rate;
            Invoke(method, time);
        }
        public void CancelInvoke() { invokes.Clear(); repeatRates.Clear(); }
        public void CancelInvoke(string method) { invokes.RemoveAll(i => i.Key == method); repeatRates.Remove(method); }
        public bool IsInvoking(string method) { return invokes.Any(i => i.Key == method); }
        public bool IsInvoking() { return invokes.Count > 0; }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int yieldFrame;
        internal bool done;
        internal void Stop() { done = true; owner.coroutines.Remove(this); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal float loadProgress;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : loadProgress; } }
        public int priority;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The header text is dropped here, where Unity keeps it in the attribute's public header
    /// field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The tip text is dropped here, where Unity keeps it in the attribute's public tooltip field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tip) { } }
    /// <summary>
    /// The limits are dropped here, where Unity keeps them in the attribute's public min and max
    /// fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { oldNameValue = oldName; }
        readonly string oldNameValue;
        public string oldName { get { return oldNameValue; } }
    }
}
