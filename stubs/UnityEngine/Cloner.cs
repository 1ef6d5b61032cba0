// Stand-in for the Unity 4.3 engine (UnityEngine): Object.Instantiate (deep copy of a GameObject tree and its serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
            if (src == null)
            {
                // Objects that are neither GameObjects nor Components get only a member-wise copy
                // here, so their arrays and lists stay shared with the original; Unity copies
                // their serialized data into new storage.
                var copy = (Object)memberwise.Invoke(original, null);
                copy.ResetIdentity();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var clone = CloneTree(src, null, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map, 0);
            clone.name = src.name + "(Clone)";
            var t = clone.m_transform;
            t.localPosition = pos ?? src.m_transform.position;
            t.localRotation = rot ?? src.m_transform.rotation;
            t.localScale = src.m_transform.localScale;
            MarkInScene(clone);
            Scene.roots.Add(clone);
            Scene.Activate(clone);
            return original is Component ? map[original] : clone;
        }

        static void MarkInScene(GameObject g)
        {
            g.m_inScene = true;
            foreach (var c in g.m_transform.m_children) MarkInScene(c.m_gameObject);
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            map[src] = go;
            var t = go.m_transform;
            map[src.m_transform] = t;
            t.localPosition = src.m_transform.localPosition;
            t.localRotation = src.m_transform.localRotation;
            t.localScale = src.m_transform.localScale;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (var c in src.m_components)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)d).m_enabled = b.m_enabled;
                go.m_components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var ch in src.m_transform.m_children) CloneTree(ch.m_gameObject, t, map, pairs);
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, 0))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool IsEngineBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);

        static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || depth > 7) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
            if (t.IsValueType) return !t.IsGenericType && (t.Assembly == typeof(Object).Assembly || t.IsSerializable);
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && t.Namespace?.StartsWith("System") != true;
        }

        static void CopyFields(object src, object dst, Dictionary<object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
        }

        static object CopyValue(object v, Type declared, Dictionary<object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 7) return null;
            if (v is Array a)
            {
                var et = t.GetElementType();
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CopyValue(e, et, map, depth + 1));
                return nl;
            }
            if (!Serializable(t, depth)) return null;
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
