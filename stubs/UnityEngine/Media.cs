// Stand-in for the game engine's media, physics and drawing parts: no rendering, no sound and no
// physics; each keeps what the code sets and reads (states, clips, isPlaying, positions).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { public int width = 1, height = 1; }
    public class Font : Object
    {
        public Material material = new Material { mainTexture = new Texture() };
        public void RequestCharactersInTexture(string characters, int size) { }
    }
    /// <summary>A blank clip: the sound is art, which is not here; it lasts a second.</summary>
    public class AudioClip : Object { public float length = 1f; }
    public class Material : Object
    {
        public Texture mainTexture;
        public bool SetPass(int pass) { return true; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
    }

    /// <summary>A clip event: when the parameter turns true or non-zero (or to value, where value is
    /// given), its clip plays for a second and then sends the method to the animator's object (""
    /// for the clip that plays when the object is enabled). The clips are art; a view names their
    /// events.</summary>
    [System.Serializable]
    public class AnimatorEvent
    {
        public string parameter = "";
        public int value;
        public string method = "";
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public AnimatorEvent[] events = new AnimatorEvent[0];
        const float ClipLength = 1f;

        void OnEnable() { Raise("", 0); }
        void Raise(string parameter, int value)
        {
            foreach (AnimatorEvent e in events)
                if (e.parameter == parameter && (e.value == 0 || e.value == value))
                {
                    string method = e.method;
                    Host.After(ClipLength, () => { if (this && gameObject.activeInHierarchy) gameObject.SendMessage(method, null, SendMessageOptions.DontRequireReceiver); });
                }
        }
        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            if (value) Raise(name, 1);
        }
        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            if (value != 0) Raise(name, value);
        }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
        public string playing = "";
        public void Play(string state) { playing = state; }
    }

    /// <summary>Plays its clip for the clip's length (or on, when looping); keeps the clips played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        bool playing;
        float startedAt;
        public bool isPlaying { get { return playing && (loop || clip == null || Time.time - startedAt < clip.length); } }
        /// <summary>The clips played, newest last (the host's, for the tests).</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { playing = true; startedAt = Time.time; played.Add(clip); }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f, time;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f, aspect = 9f / 16f;
        public static Camera main
        {
            get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => c.name == "Main Camera" || ((Camera)c).CompareTag("MainCamera")) ; }
        }
        /// <summary>An orthographic camera: the screen's centre is the camera's position, a pixel is 2*size/height units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { Vector3 w = ScreenToWorldPoint(p); return new Ray(new Vector3(w.x, w.y, -1000f), Vector3.forward); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); } }
        public Vector3 center, size = Vector3.one;
    }
    public class BoxCollider : Collider { }
    public class BoxCollider2D : Collider { }

    /// <summary>Its data sits behind one private reference, so that, as the engine's own, the
    /// compiler takes a hit passed through an "out" in a condition as assigned.</summary>
    public struct RaycastHit
    {
        sealed class Data { internal Collider collider; internal Vector3 point; }
        readonly Data data;
        internal RaycastHit(Collider collider, Vector3 point) { data = new Data { collider = collider, point = point }; }
        public Collider collider { get { return data == null ? null : data.collider; } }
        public Vector3 point { get { return data == null ? Vector3.zero : data.point; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        static readonly List<string> layers = new List<string> { "Default" };
        public static int NameToLayer(string name) { if (!layers.Contains(name)) layers.Add(name); return layers.IndexOf(name); }
    }

    /// <summary>Rays hit the active colliders whose boxes they cross (along z, as the game's 2D camera casts them).</summary>
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && c.bounds.min.x <= ray.origin.x && ray.origin.x <= c.bounds.max.x
                            && c.bounds.min.y <= ray.origin.y && ray.origin.y <= c.bounds.max.y)
                .OrderBy(c => c.bounds.center.z)
                .Select(c => new RaycastHit(c, new Vector3(ray.origin.x, ray.origin.y, c.bounds.center.z)))
                .ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray).Where(h => (layerMask & 1 << h.collider.gameObject.layer) != 0).ToArray();
            hit = all.FirstOrDefault();
            return all.Length > 0;
        }
    }

    public static class GL
    {
        public const int QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }
}
