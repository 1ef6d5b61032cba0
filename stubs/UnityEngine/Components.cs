// Stand-in for the Unity 4.3 engine (UnityEngine): built-in components and assets (colliders, renderers, audio, animation, meshes).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero, m_Size = Vector3.one;
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] string m_SortingLayerName = "Default";
        [SerializeField] int m_SortingOrder;
        public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public Material[] materials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
    }

    public sealed class Mesh : Object
    {
        readonly List<int[]> m_tri = new List<int[]>();
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int subMeshCount
        {
            get => m_tri.Count;
            set { while (m_tri.Count < value) m_tri.Add(new int[0]); if (m_tri.Count > value) m_tri.RemoveRange(value, m_tri.Count - value); }
        }
        /// <summary>
        /// Grows subMeshCount for an index past the end; Unity logs an error instead.
        /// </summary>
        public void SetTriangles(int[] triangles, int submesh) { if (submesh >= m_tri.Count) subMeshCount = submesh + 1; m_tri[submesh] = triangles; }
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; m_tri.Clear(); }
        /// <summary>
        /// Both recalculations are empty here, so bounds and normals never change; Unity computes
        /// both from the mesh.
        /// </summary>
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public class Material : Object { }
    public sealed class PhysicMaterial : Object { }
    public sealed class PhysicsMaterial2D : Object { }
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_clip;
        [SerializeField] float m_volume = 1f;
        [SerializeField] bool m_loop, m_playOnAwake = true;
        public AudioClip clip { get => m_clip; set => m_clip = value; }
        public float volume { get => m_volume; set => m_volume = Mathf.Clamp01(value); }
        public bool loop { get => m_loop; set => m_loop = value; }
        public bool playOnAwake { get => m_playOnAwake; set => m_playOnAwake = value; }
        /// <summary>
        /// Does nothing here, so no clip plays; Unity plays it.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AnimationState
    {
        internal AnimationState() { }
        public float length { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        // No clips exist here: each named state is created on first use, length 0.
        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                if (!m_states.TryGetValue(name, out var s)) m_states[name] = s = new AnimationState();
                return s;
            }
        }
        /// <summary>
        /// Always true here and nothing plays; Unity returns false when no clip can play.
        /// </summary>
        public bool Play() => true;
        public bool Play(string animation) => true;
        public void Stop() { }
    }
}
