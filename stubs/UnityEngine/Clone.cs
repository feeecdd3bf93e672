// Stand-in for the Unity engine: Instantiate's copy of a hierarchy with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                // Objects that are not GameObjects or components are copied member by member, so
                // reference-typed fields such as lists stay shared with the original, where Unity
                // builds the copy from its serialized fields.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            var root = Shell(srcGo, map, true);
            root.name = srcGo.name + "(Clone)";
            var st = srcGo.transform; var rt = root.transform;
            rt.localScale = st.localScale;
            rt.localPosition = pos ?? st.position; rt.localRotation = rot ?? st.rotation;
            foreach (var kv in map.ToList())
            {
                var c = kv.Key as Component;
                if (c != null && !(c is Transform)) CopyFields(c, kv.Value, c.GetType(), map);
            }
            root.prefab = false;
            rt.RefreshTree();
            return (Object)map[original];
        }

        // a GameObject with copies of the components, not yet live (built as a prefab until the fields are in)
        static GameObject Shell(GameObject src, Dictionary<object, object> map, bool isRoot)
        {
            var g = new GameObject(src.name, isRoot) { layer = src.layer, tag = src.tag, selfActive = src.selfActive };
            map[src] = g; map[src.transform] = g.transform;
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = g; g.components.Add(n); map[c] = n;
                }
            foreach (var ch in src.transform.children)
            {
                var cg = Shell(ch.go, map, false);
                cg.transform.localPosition = ch.localPosition; cg.transform.localRotation = ch.localRotation; cg.transform.localScale = ch.localScale;
                cg.transform.parentT = g.transform; g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
        }
        static readonly object Skip = new object();
        static void CopyFields(object src, object dst, Type t, Dictionary<object, object> map)
        {
            foreach (var f in Fields(t))
            {
                var v = Copy(f.GetValue(src), map, 0);
                if (v != Skip) f.SetValue(dst, v);
            }
        }
        // a [Serializable] class outside the runtime, or one derived from such a plug-in class (PlayMaker's FSM actions)
        static bool Serializable(Type t)
        {
            for (; t != null && t.Assembly != typeof(object).Assembly; t = t.BaseType)
                if (t.IsDefined(typeof(SerializableAttribute), false)) return true;
            return false;
        }
        // what Unity serializes: values, strings, Object references (remapped into the copy), arrays and Lists, [Serializable] classes;
        // a class instance shared within the original is shared within the copy, as an FSM's actions share its variables
        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            object m;
            var t = v.GetType();
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (t.IsValueType || v is string) return v;
            if (depth > 10) return Skip;
            if (t.IsArray)
            {
                var a = (Array)v; var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = Copy(a.GetValue(i), map, depth + 1); if (e != Skip) n.SetValue(e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { var c = Copy(e, map, depth + 1); n.Add(c == Skip ? null : c); }
                return n;
            }
            if (!Serializable(t) || typeof(Delegate).IsAssignableFrom(t)) return Skip;
            // Unity's default serialization stores such classes inline, so an instance shared in
            // the original comes out as separate copies there; this stub keeps it shared.
            if (map.TryGetValue(v, out m)) return m;
            var o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            map[v] = o;
            CopyFields(v, o, t, map);
            return o;
        }
    }
}
