// Stand-in for the Unity 4.3 engine (UnityEngine): Transform (hierarchy, local and world placement).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        Vector3 m_pos = Vector3.zero, m_scale = Vector3.one;
        Quaternion m_rot = Quaternion.identity;

        public Vector3 localPosition { get => m_pos; set => m_pos = value; }
        public Quaternion localRotation { get => m_rot; set => m_rot = value; }
        public Vector3 localScale { get => m_scale; set => m_scale = value; }

        public Vector3 position
        {
            get => m_parent != null ? m_parent.TransformPoint(m_pos) : m_pos;
            set => m_pos = m_parent != null ? m_parent.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => m_parent != null ? m_parent.rotation * m_rot : m_rot;
            set => m_rot = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value;
        }
        /// <summary>
        /// This is internal here, so game code cannot read it, while Unity's Transform makes
        /// lossyScale public.
        /// </summary>
        internal Vector3 lossyScale => m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_scale) : m_scale;

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = m_pos + m_rot * Vector3.Scale(m_scale, p);
            return m_parent != null ? m_parent.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            return Vector3.Scale(Inv(m_scale), Quaternion.Inverse(m_rot) * (p - m_pos));
        }
        static float Inv(float f) => f == 0f ? 0f : 1f / f;
        static Vector3 Inv(Vector3 v) => new Vector3(Inv(v.x), Inv(v.y), Inv(v.z));

        public Transform parent
        {
            get => m_parent;
            set => SetParentKeepWorld(value);
        }
        void SetParentKeepWorld(Transform p)
        {
            if (p == m_parent) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make a transform a child of itself or of its descendants"); return; }
            if (!m_gameObject.m_inScene || (p != null && !p.m_gameObject.m_inScene))
            {
                Debug.LogError("Setting the parent of a transform which resides in a prefab is disabled to prevent data corruption (" + name + ").");
                return;
            }
            var wp = position; var wr = rotation; var ws = lossyScale;
            var go = m_gameObject;
            bool was = go.IsLive;
            if (m_parent != null) m_parent.m_children.Remove(this); else Scene.roots.Remove(go);
            m_parent = p;
            if (p != null) p.m_children.Add(this); else Scene.roots.Add(go);
            position = wp; rotation = wr;
            var ps = p != null ? p.lossyScale : Vector3.one;
            m_scale = Vector3.Scale(ws, Inv(ps));
            Scene.OnLiveChanged(go, was);
        }

        internal Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        internal bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.m_parent) if (t == parent) return true;
            return false;
        }

        public Transform Find(string name)
        {
            if (name == null) return null;
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform hit = null;
                foreach (var c in t.m_children) if (c.m_gameObject.name == part) { hit = c; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
    }
}
