// Stand-in for the Unity 4.3 engine (UnityEngine): Object (null semantics, Instantiate, Destroy) and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int m_id = --nextId;
        string m_name;
        internal bool m_destroyed, m_isAsset;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_name;
        internal virtual void SetName(string v) => m_name = v;
        internal void ResetIdentity() { m_id = --nextId; m_destroyed = m_isAsset = false; }

        public int GetInstanceID() => m_id;
        public override int GetHashCode() => m_id;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && m_destroyed;

        static bool Alive(Object o) => (object)o != null && !o.m_destroyed;
        public static bool operator ==(Object x, Object y)
        {
            if ((object)x == null || (object)y == null) return !Alive(x) && !Alive(y);
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => Alive(exists);

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) => Scene.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) { if (Scene.MayDestroy(obj, false)) Scene.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) => Scene.DontDestroyOnLoad(target);
        public static Object FindObjectOfType(Type type) { var a = Scene.FindObjectsOfType(type, true); return a.Length > 0 ? a[0] : null; }

        public override string ToString() => (m_destroyed ? "null" : name) + " (" + GetType().FullName + ")";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type constructor is given here; Unity's RequireComponent also has
        /// constructors that take two or three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
