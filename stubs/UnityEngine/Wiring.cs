// Stand-in for the game engine's editor wiring: the fields that the engine would serialize get
// child objects in place of the scene's objects, and Instantiate copies them as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Wiring
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            // Only the field's modifiers and attributes are checked, not its type, so a public
            // Dictionary or a multi-dimensional array field counts as serialized here, though
            // Unity's serializer skips such fields.
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        internal static bool IsScene(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract; }
        static bool IsAsset(Type t) { return typeof(Object).IsAssignableFrom(t) && !IsScene(t) && !t.IsAbstract && t != typeof(Object) && t != typeof(Component); }

        /// <summary>Wires each component of g (and, in turn, of the children it makes).</summary>
        internal static void Wire(GameObject g, View view)
        {
            foreach (Component c in g.components.ToArray())
                if (!(c is Transform)) Wire(c, new List<Component>(), view);
        }

        static void Wire(Component c, List<Component> path, View view)
        {
            path.Add(c);
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (view != null && view.LeavesEmpty(c, f)) continue;
                object v = f.GetValue(c);
                Type ft = f.FieldType;
                int length = view == null ? 0 : view.ArrayLength(c, f);
                object set = view == null ? null : view.Value(c, f);
                if (set != null) { f.SetValue(c, set); continue; }
                if (v != null && !(ft.IsArray && length > 0 && ((Array)v).Length == 0)) continue;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    Type et = ft.GetElementType();
                    Array a = Array.CreateInstance(et, length);
                    for (int i = 0; i < length; i++) a.SetValue(Make(c, et, f.Name + i, path, view), i);
                    f.SetValue(c, a);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(ft));
                else if (IsScene(ft) || IsAsset(ft)) f.SetValue(c, Make(c, ft, f.Name, path, view));
            }
            path.RemoveAt(path.Count - 1);
        }

        internal static object Make(Component owner, Type type, string name, List<Component> path, View view)
        {
            if (IsAsset(type)) return Placeholder(type, name);
            if (!IsScene(type)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            string sceneName;
            if (Host.SceneObjectForType.TryGetValue(type, out sceneName))
            {
                GameObject found = GameObject.Find(sceneName);
                if (found != null) return type == typeof(GameObject) ? (object)found : found.GetComponent(type);
            }
            Component above = path.LastOrDefault(p => p.GetType() == type && type != typeof(Transform));
            if (above != null) return above;
            GameObject child = new GameObject(name, true);
            child.isPrefab = owner.gameObject.isPrefab;
            child.transform.parentRef = owner.transform;
            owner.transform.children.Add(child.transform);
            if (type == typeof(GameObject)) return child;
            if (type == typeof(Transform)) return child.transform;
            Component made = Host.NewComponent(child, type);
            Wire(made, path, view);
            return made;
        }

        internal static Object Placeholder(Type type, string name)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // ---- Instantiate's copy of the serialized fields ----

        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            // A null field stays null in the copy; Unity's serializer never keeps null for a field
            // of a serializable class (or an array), so its clone gets a new empty one.
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Copy(e, map));
                return n;
            }
            if (t.IsClass && t != typeof(string) && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t))
            {
                object n = Activator.CreateInstance(t, true);
                // Every instance field is copied, private ones without SerializeField included,
                // while Unity copies only the serialized fields of a nested serializable class and
                // leaves the rest at their initial values.
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsStatic) f.SetValue(n, Copy(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
