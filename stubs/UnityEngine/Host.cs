// Stand-in for the game engine's host (the stand-in's own API, not the engine's): it runs the
// scene's scripts frame by frame, loads scenes through registered builders, wires the fields that
// the editor would serialize, and takes the keys, touches and clicks of the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        static AsyncOperation pendingScene;
        internal static string loadedScene = "";
        static int frame;

        /// <summary>Names the object that fields of a type point at instead of a new child.</summary>
        public static readonly Dictionary<Type, string> SceneObjectForType = new Dictionary<Type, string>();

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }
        public static string SceneName { get { return loadedScene; } }
        public static int FrameCount { get { return frame; } }

        /// <summary>Active root objects of the scene, in order.</summary>
        public static GameObject[] RootObjects() { return roots.Where(r => r.activeInHierarchy).ToArray(); }
        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToArray().SelectMany(r => r.transform.Subtree()).Select(t => t.gameObject);
        }
        internal static void AddRoot(GameObject g) { if (!g.isPrefab && !roots.Contains(g)) { roots.Add(g); g.inScene = true; } }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

        /// <summary>Clears the scene, the time and the input, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear();
            pendingDestroy.Clear();
            endOfFrame.Clear();
            frameEnd.Clear();
            timed.Clear();
            pendingScene = null;
            loadedScene = "";
            frame = 0;
            Errors.Clear();
            Application.HasQuit = false;
            AndroidJavaObject.Reset();
            Time.Reset();
            Input.Clear();
            Resources.ClearCache();
        }

        /// <summary>Creates a scene object with its components, wires its serialized fields and wakes it.</summary>
        public static GameObject Create(string name, params Type[] components) { return Create(name, null, components); }

        /// <summary>As Create; sceneValues sets the values that the scene gives the fields, before Awake.</summary>
        public static GameObject Create(string name, Action<GameObject> sceneValues, params Type[] components)
        {
            GameObject g = new GameObject(name, true);
            foreach (Type t in components) NewComponent(g, t);
            Wiring.Wire(g, null);
            if (sceneValues != null) sceneValues(g);
            AddRoot(g);
            Activated(g);
            return g;
        }

        /// <summary>For a scene builder: gives an array field the length the scene gives it, each
        /// element wired as the engine's editor would (a child object, or a blank asset).</summary>
        public static void WireArray(Component owner, string field, int length)
        {
            FieldInfo f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type et = f.FieldType.GetElementType();
            Array a = Array.CreateInstance(et, length);
            for (int i = 0; i < length; i++) a.SetValue(Wiring.Make(owner, et, field + i, new List<Component> { owner }, null), i);
            f.SetValue(owner, a);
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!sceneBuilders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' has no builder");
                return;
            }
            foreach (GameObject r in roots.ToArray())
                if (!r.keepOnLoad) DestroyNow(r);
            loadedScene = name;
            build();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingScene = new AsyncOperation { sceneName = name };
            return pendingScene;
        }

        // ---- frames ----

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            frame++;
            Time.Advance(deltaTime);
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours()) if (!b.started) { b.started = true; StartBehaviour(b); }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "Update", null, false);
            foreach (MonoBehaviour b in Behaviours()) RunInvokes(b);
            foreach (MonoBehaviour b in AllBehaviours()) foreach (Coroutine c in b.coroutines.ToArray()) Resume(c, false);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "LateUpdate", null, false);
            foreach (Coroutine c in endOfFrame.ToArray()) { endOfFrame.Remove(c); Resume(c, true); }
            Input.EndFrame();
            EndFrame();
        }

        /// <summary>Runs frames until the given time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds; t += deltaTime) Step(deltaTime);
        }

        static readonly List<Action> frameEnd = new List<Action>();
        internal static void AtFrameEnd(Action a) { frameEnd.Add(a); }
        static readonly List<KeyValuePair<float, Action>> timed = new List<KeyValuePair<float, Action>>();
        internal static void After(float seconds, Action a) { timed.Add(new KeyValuePair<float, Action>(Time.time + seconds, a)); }

        static void EndFrame()
        {
            foreach (var t in timed.ToArray())
                if (t.Key <= Time.time) { timed.Remove(t); frameEnd.Add(t.Value); }
            foreach (Action a in frameEnd.ToArray())
            {
                frameEnd.Remove(a);
                try { a(); } catch (Exception e) { Report(e); }
            }
            // Objects passed to Destroy are removed only here, after the end-of-frame coroutines.
            // Unity removes them after the Update loop and before rendering, which is before
            // WaitForEndOfFrame resumes.
            foreach (var d in pendingDestroy.ToArray())
                if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null)
            {
                AsyncOperation op = pendingScene;
                // Progress rises by a fixed 0.3 each frame, whatever the scene: 0.3, 0.6, then
                // capped at 0.9. With activation allowed, the scene loads at the end of the third
                // frame.
                op.loadProgress = Math.Min(0.9f, op.loadProgress + 0.3f);
                if (op.loadProgress >= 0.9f && op.allowSceneActivation)
                {
                    pendingScene = null;
                    LoadScene(op.sceneName);
                    op.isDone = true;
                }
            }
            PlayerPrefs.Flush();
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
        static List<MonoBehaviour> Behaviours() { return AllBehaviours().Where(Live).ToList(); }
        static List<MonoBehaviour> AllBehaviours()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void StartBehaviour(MonoBehaviour b)
        {
            object r = Invoke(b, "Start", null);
            if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start");
        }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (var inv in b.invokes.ToArray())
            {
                if (inv.Value > Time.time || b.destroyed) continue;
                b.invokes.Remove(inv);
                float rate;
                if (b.repeatRates.TryGetValue(inv.Key, out rate)) b.invokes.Add(new KeyValuePair<string, float>(inv.Key, Time.time + rate));
                Call(b, inv.Key, null, false);
            }
        }

        // ---- the host's input ----

        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void Touch(Vector2 position, TouchPhase phase) { Input.AddTouch(position, phase); }

        /// <summary>A click on a widget: NGUI's press, release and click messages to the object. As a
        /// touch, it misses a widget whose collider is off or which is shrunk to nothing; returns
        /// whether it hit.</summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) throw new InvalidOperationException("Click on an inactive or missing object");
            Collider collider = target.GetComponent<Collider>();
            Vector3 scale = target.transform.lossyScale;
            if (collider != null && !collider.enabled || scale.x == 0f || scale.y == 0f) return false;
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            return true;
        }
        public static bool Click(Component target) { return Click(target.gameObject); }

        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
        public static void ApplicationFocus(bool focused) { Broadcast("OnApplicationFocus", focused); }
        static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, message, value, false);
        }

        // ---- components and the life cycle ----

        internal static Component NewComponent(GameObject g, Type type)
        {
            if (type == typeof(Transform)) return g.transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(r.type) == null) NewComponent(g, r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = g;
            g.components.Add(c);
            return c;
        }

        internal static T Ensure<T>(GameObject g) where T : Component
        {
            return g.GetComponent<T>() ?? (T)NewComponent(g, typeof(T));
        }

        internal static void Awaken(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken || b.destroyed) return;
            b.awoken = true;
            if (b is MonoBehaviour)
            {
                object r = Invoke(b, "Awake", null);
                if (r is IEnumerator) StartCoroutine((MonoBehaviour)b, (IEnumerator)r, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
        }

        internal static void Activated(GameObject g)
        {
            g.changingActive = true;
            try
            {
                foreach (Transform t in g.transform.Subtree(false).ToArray())
                    foreach (Component c in t.gameObject.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b == null || !t.gameObject.activeInHierarchy) continue;
                        if (!b.awoken) Awaken(b);
                        else if (b.enabled) Call(b, "OnEnable", null, false);
                    }
            }
            finally { g.changingActive = false; }
        }

        /// <summary>The scripts that go inactive with the subtree (taken before it goes inactive).</summary>
        internal static List<MonoBehaviour> Running(GameObject g)
        {
            return g.transform.Subtree(false).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>OnDisable and the end of the coroutines, for the scripts of a subtree that went
        /// inactive (as in the engine, the objects are already inactive when OnDisable runs).</summary>
        internal static void Deactivate(GameObject g, List<MonoBehaviour> running)
        {
            g.changingActive = true;
            try
            {
                foreach (MonoBehaviour b in running)
                {
                    if (b.awoken && b.enabled) Call(b, "OnDisable", null, false);
                    b.StopAllCoroutines();
                }
            }
            finally { g.changingActive = false; }
        }

        internal static void Destroy(Object o, float delay)
        {
            if (o == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy) Deactivate(g, Running(g));
                foreach (Transform t in g.transform.Subtree().Reverse().ToArray())
                {
                    foreach (Component c in t.gameObject.components.ToArray())
                    {
                        Behaviour b = c as Behaviour;
                        if (b != null && b.awoken) Call(b, "OnDestroy", null, false);
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                }
                if (g.transform.parentRef != null) g.transform.parentRef.children.Remove(g.transform);
                else roots.Remove(g);
                return;
            }
            Component comp = o as Component;
            if (comp != null && !(comp is Transform))
            {
                Behaviour b = comp as Behaviour;
                if (b != null && b.awoken && b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable", null, false);
                if (b != null && b.awoken) Call(b, "OnDestroy", null, false);
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            o.destroyed = true;
        }

        // ---- Instantiate: a deep copy of the object tree ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // A TextAsset comes back as the same object, and any other non-GameObject asset as a
            // new blank instance of its type. Unity's Instantiate returns a copy that carries the
            // original's serialized values.
            if (source == null) return original is TextAsset ? original : (Object)Activator.CreateInstance(original.GetType());
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map.ToArray())
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) Wiring.CopyFields(from, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            AddRoot(copy);
            if (copy.activeInHierarchy) Activated(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
            g.activeSelfFlag = source.activeSelfFlag;
            map[source] = g;
            map[source.transform] = g.transform;
            Transform st = source.transform, t = g.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) { t.parentRef = parent; parent.children.Add(t); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectRef = g;
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, t, map);
            return g;
        }

        // ---- calling the scripts' messages by reflection ----

        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        static MethodInfo Find(Type type, string name, object value)
        {
            string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName);
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).ToArray();
                m = all.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    ?? all.FirstOrDefault(x => x.GetParameters().Length == 0)
                    ?? all.FirstOrDefault(x => x.GetParameters().Length == 1 && value == null && !x.GetParameters()[0].ParameterType.IsValueType);
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls the named method if the component has it; returns whether it had one.</summary>
        internal static bool Call(Component c, string name, object value, bool message)
        {
            MethodInfo m = Find(c.GetType(), name, value);
            if (m == null) return false;
            object r = Run(c, m, value);
            if (message && r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
            return true;
        }

        internal static object Invoke(Component c, string name, object value)
        {
            MethodInfo m = Find(c.GetType(), name, value);
            return m == null ? null : Run(c, m, value);
        }

        /// <summary>The exceptions that scripts threw, newest last: as the engine does, the host logs
        /// each and goes on with the other scripts.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.ToString());
        }

        static object Run(Component c, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Resume(Coroutine c, bool endOfFrameNow)
        {
            if (c.done || c.owner.destroyed) return;
            object w = c.waitingFor;
            if (w is WaitForEndOfFrame != endOfFrameNow || c.yieldFrame == frame && !endOfFrameNow) return;
            if (w is float && (float)w > Time.time) return;
            if (w is WWW && !((WWW)w).isDone) return;
            if (w is AsyncOperation && !((AsyncOperation)w).isDone) return;
            if (w is Coroutine && !((Coroutine)w).done) return;
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            while (!c.done && c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.Stop(); return; }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                c.yieldFrame = frame;
                c.waitingFor = y is WaitForSeconds ? (object)(Time.time + ((WaitForSeconds)y).seconds) : y;
                if (y is WaitForEndOfFrame) endOfFrame.Add(c);
                return;
            }
            if (!c.done) { c.done = true; c.owner.coroutines.Remove(c); }
        }
    }
}
