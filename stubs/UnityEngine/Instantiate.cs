// Stand-in for the Unity engine: Object.Instantiate (copies an object tree with its components and serialized fields;
// references into the copied tree point to the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.ShallowCopy();
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = Build(src, null, map, pairs);
            root.m_IsPrefab = true;   // not live while fields are copied
            root.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            Engine.Transition(root, () => root.m_IsPrefab = false);
            return (Object)map[original];
        }

        static GameObject Build(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, m_ActiveSelf = s.m_ActiveSelf };
            if (parent == null) g.m_IsPrefab = true;
            Transform st = s.transform, gt = g.transform;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            if (parent != null) { gt.m_Parent = parent; parent.m_Children.Add(gt); }
            map[s] = g; map[st] = gt;
            foreach (var c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GO = g;
                g.m_Components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in st.m_Children) Build(ch.m_GO, gt, map, pairs);
            return g;
        }

        // Engine and NGUI types keep all their state; game scripts get their serialized fields (others keep their initial values).
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool all = Engine.IsEngineType(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!all && (!Engine.IsSerialized(f) || !Serializable(f.FieldType))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Jagged and multidimensional arrays and lists of lists pass this test, whereas
            // Unity's serializer does not serialize nested collections or multidimensional arrays.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || t == typeof(AnimationCurve)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            // A null field of a serializable class type stays null here, whereas Unity's
            // serializer fills such a field with a new instance.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v.GetType().IsValueType) return v;
            // This map keeps shared instances of plain classes shared in the copy, whereas Unity
            // copies such fields by value, so two fields holding one instance get two separate
            // copies.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                map[v] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (var x in (IList)v) list.Add(Remap(x, map));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && !(v is Delegate) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var copy = Activator.CreateInstance(type, true);
                map[v] = copy;
                // All non-static fields are copied here, including private fields without
                // SerializeField and fields of types Unity cannot serialize; Unity copies only the
                // fields it serializes.
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                        if (!f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Remap(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }
}
