// Stand-in for the game engine's Resources: views (JSON files under Resources/, a plain
// description of a prefab: its components, children, array lengths and field values) become
// prefabs, text files become TextAssets. The game's project copies src/Resources to the output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string content = "";
        public TextAsset() { }
        internal TextAsset(string name, string text) { this.name = name; content = text; }
        public string text { get { return content; } }
    }

    public static class Resources
    {
        /// <summary>Where the views and data files are; a setting (GAME_RESOURCES) may name another folder.</summary>
        public static string Root
        {
            get
            {
                string set = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                return string.IsNullOrEmpty(set) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") : set;
            }
        }

        internal static void ClearCache() { }

        public static Object Load(string path)
        {
            string file = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            if (File.Exists(file + ".json")) return View.Read(file + ".json", Path.GetFileName(path)).Build();
            foreach (string ext in new[] { ".txt", ".xml", ".bytes", ".csv", "" })
                if (File.Exists(file + ext) && !Directory.Exists(file + ext))
                    return new TextAsset(Path.GetFileName(path), File.ReadAllText(file + ext));
            return null;
        }
        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o == null && typeof(T) != typeof(GameObject) && typeof(T) != typeof(TextAsset)) o = Wiring.Placeholder(typeof(T), path);
            return o as T;
        }
        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (o == null && type != typeof(GameObject) && type != typeof(TextAsset)) o = Wiring.Placeholder(type, path);
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    /// <summary>A view file: {"components": [...], "fields": {"Type.field": value}, "children": [...]}.
    /// A number given for an array of objects is its length; "@Name" names a scene object; another
    /// name given for an object (alone or in an array) is the view's child of that name, made with
    /// the field's component where the view has no such child; null leaves the field empty. Fields
    /// given in a child apply to that child's own components first, then the view's to all. A child
    /// with "prefab": true is a prefab asset of the view: built and wired, but not in the view's tree,
    /// so it never runs and copies of the view point at it, as at a prefab.</summary>
    internal sealed class View
    {
        JsonData root;
        readonly Dictionary<string, JsonData> fields = new Dictionary<string, JsonData>();
        readonly Dictionary<GameObject, JsonData> ownFields = new Dictionary<GameObject, JsonData>();
        readonly List<GameObject> prefabs = new List<GameObject>();
        string name;

        internal static View Read(string file, string name)
        {
            View v = new View { root = JsonMapper.ToObject(File.ReadAllText(file)), name = name };
            v.Collect(v.root);
            return v;
        }

        void Collect(JsonData node)
        {
            if (node.Keys.Contains("fields"))
                foreach (string k in node["fields"].Keys) fields[k] = node["fields"][k];
            if (node.Keys.Contains("children"))
                foreach (JsonData child in node["children"]) Collect(child);
        }

        internal GameObject Build()
        {
            GameObject g = BuildNode(root, name, null);
            foreach (GameObject o in new[] { g }.Concat(prefabs).ToArray())
                foreach (Transform t in o.transform.Subtree().ToArray()) Wiring.Wire(t.gameObject, this);
            return g;
        }

        GameObject BuildNode(JsonData node, string name, Transform parent)
        {
            GameObject g = new GameObject(node.Keys.Contains("name") ? (string)node["name"] : name, true) { isPrefab = true };
            if (node.Keys.Contains("prefab") && (bool)node["prefab"]) prefabs.Add(g);
            else if (parent != null) { g.transform.parentRef = parent; parent.children.Add(g.transform); }
            if (node.Keys.Contains("fields")) ownFields[g] = node["fields"];
            if (node.Keys.Contains("active")) g.activeSelfFlag = (bool)node["active"];
            if (node.Keys.Contains("position")) g.transform.localPosition = new Vector3(F(node["position"][0]), F(node["position"][1]), node["position"].Count > 2 ? F(node["position"][2]) : 0f);
            if (node.Keys.Contains("components"))
                foreach (JsonData c in node["components"]) Host.NewComponent(g, TypeOf((string)c));
            if (node.Keys.Contains("children"))
                foreach (JsonData child in node["children"]) BuildNode(child, "child", g.transform);
            return g;
        }

        internal static Type TypeOf(string name)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(x => x != null);
            if (t == null) throw new InvalidDataException("A view names the unknown component " + name);
            return t;
        }

        /// <summary>Whether the view gives the field at all (a null given counts), and its value.</summary>
        bool Given(Component c, FieldInfo f, out JsonData d)
        {
            JsonData own;
            bool hasOwn = ownFields.TryGetValue(c.gameObject, out own);
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                string key = t.Name + "." + f.Name;
                if (hasOwn && own.Keys.Contains(key)) { d = own[key]; return true; }
            }
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                if (fields.TryGetValue(t.Name + "." + f.Name, out d)) return true;
            d = null;
            return false;
        }

        JsonData Field(Component c, FieldInfo f)
        {
            JsonData d;
            Given(c, f, out d);
            return d;
        }

        /// <summary>The view leaves this field empty: null, or "@Name" of no scene object.</summary>
        internal bool LeavesEmpty(Component c, FieldInfo f)
        {
            JsonData d;
            if (!Given(c, f, out d)) return false;
            return d == null || d.IsString && ((string)d).StartsWith("@") && ToValue(d, f.FieldType, c) == null;
        }

        internal int ArrayLength(Component c, FieldInfo f)
        {
            JsonData d = Field(c, f);
            return d != null && d.IsInt && f.FieldType.IsArray ? (int)d : 0;
        }

        internal object Value(Component c, FieldInfo f)
        {
            JsonData d = Field(c, f);
            if (d == null || d.IsInt && f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) return null;
            return ToValue(d, f.FieldType, c);
        }

        object ToValue(JsonData d, Type t, Component owner)
        {
            if (d.IsString && ((string)d).StartsWith("@"))
            {
                GameObject g = GameObject.Find(((string)d).Substring(1));
                return g == null ? null : t == typeof(GameObject) ? (object)g : g.GetComponent(t);
            }
            if (d.IsString && Wiring.IsScene(t)) return Child(owner, (string)d, t);
            if (t == typeof(Vector3)) return new Vector3(F(d[0]), F(d[1]), d.Count > 2 ? F(d[2]) : 0f);
            if (t == typeof(Vector2)) return new Vector2(F(d[0]), F(d[1]));
            if (t.IsEnum) return Enum.ToObject(t, (int)d);
            if (t == typeof(string)) return (string)d;
            if (t == typeof(bool)) return (bool)d;
            if (t == typeof(int)) return (int)d;
            if (t == typeof(float)) return F(d);
            if (t == typeof(double)) return (double)F(d);
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), d.Count);
                for (int i = 0; i < d.Count; i++) a.SetValue(ToValue(d[i], t.GetElementType(), owner), i);
                return a;
            }
            if (d.IsObject)
            {
                object o = Activator.CreateInstance(t, true);
                foreach (string k in d.Keys)
                {
                    FieldInfo f = t.GetField(k, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f == null) throw new InvalidDataException(t.Name + " has no field " + k);
                    f.SetValue(o, ToValue(d[k], f.FieldType, owner));
                }
                return o;
            }
            // the anti-cheat types and others that convert from a plain value
            MethodInfo conv = t.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType != typeof(string));
            if (conv != null) return conv.Invoke(null, new[] { ToValue(d, conv.GetParameters()[0].ParameterType, owner) });
            throw new InvalidDataException("A view can't set a value of type " + t.Name);
        }

        /// <summary>The view's object of that name (a child of the owner, else anywhere in the view), or a new child.</summary>
        object Child(Component owner, string name, Type t)
        {
            Transform found = owner.transform.Subtree().FirstOrDefault(x => x.name == name)
                ?? owner.transform.root.Subtree().Concat(prefabs.SelectMany(p => p.transform.Subtree())).FirstOrDefault(x => x.name == name);
            if (found == null) return Wiring.Make(owner, t, name, new List<Component> { owner }, this);
            if (t == typeof(GameObject)) return found.gameObject;
            if (t == typeof(Transform)) return found;
            Component c = found.gameObject.GetComponent(t);
            if (c != null) return c;
            c = Host.NewComponent(found.gameObject, t);
            Wiring.Wire(found.gameObject, this);
            return c;
        }

        static float F(JsonData d) { return d.IsDouble ? (float)(double)d : d.IsLong ? (long)d : (int)d; }
    }
}
