// Stand-in for the Unity engine: renderers, materials, colliders, audio and animation as plain data holders (no renderer, no audio device).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object { }
    public class Sprite : Object { }
    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null when no shader has the given name; this stub returns a new shader for
        /// any name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Vector2 mainTextureOffset;
        public Material(Shader shader) { this.shader = shader; }
        public Material(string shaderSource) { shader = new Shader { name = shaderSource }; }
        internal Material(Material m) { name = m.name; shader = m.shader; mainTextureOffset = m.mainTextureOffset; colors = new Dictionary<string, Color>(m.colors); }
        /// <summary>
        /// Nothing is set up for drawing, and true is returned for any pass number.
        /// </summary>
        public bool SetPass(int pass) { return true; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string prop, Color c) { colors[prop] = c; }
        public Color GetColor(string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        public bool receiveShadows, castShadows;
        public int sortingOrder;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        bool ownMaterial;
        // as in Unity, the first read makes this renderer's own copy of the shared material
        public Material material
        {
            get
            {
                if (!ownMaterial) { m_Material = m_Material == null ? new Material((Shader)null) : new Material(m_Material); ownMaterial = true; }
                return m_Material;
            }
            set { m_Material = value; ownMaterial = true; }
        }
        /// <summary>
        /// Unity takes renderer bounds from the mesh or sprite; here every renderer is treated as a
        /// box of the lossy scale's size, centred on the transform's position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale; // a unit quad
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public Color startColor = Color.white, endColor = Color.white;
        [SerializeField] Vector3[] positions = new Vector3[0];
        public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 p) { positions[index] = p; }
        public Vector3 GetPosition(int index) { return positions[index]; }
        /// <summary>
        /// Both widths are ignored, where Unity sets the line's start and end width.
        /// </summary>
        public void SetWidth(float start, float end) { }
    }
    public class TrailRenderer : Renderer { public float startWidth = 1, endWidth = 1; }
    public class TextMesh : Component { public string text = ""; }
    public class GUITexture : Behaviour { public Color color = new Color(0.5f, 0.5f, 0.5f); }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        // world-space box around a local box, through the transform's rotation and scale
        protected Bounds WorldBox(Vector3 center, Vector3 size)
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1))));
            return b;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return WorldBox(Vector3.zero, size); } }
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// Unity's capsule has its own height and direction fields; here the height is fixed at 2
        /// along y, or the diameter when that is larger.
        /// </summary>
        public override Bounds bounds { get { return WorldBox(center, new Vector3(radius * 2, Math.Max(2, radius * 2), radius * 2)); } } // height 2 along y
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetBool(string name, bool v) { parameters[name] = v; }
        public void SetInteger(string name, int v) { parameters[name] = v; }
        public bool GetBool(string name) { object v; return triggers.Contains(name) || parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        // not Unity API: a trigger stays set until reset or read here
        public bool GetTrigger(string name) { return triggers.Remove(name); }
    }
    // clips are editor data the host never gets, so none plays
    public class Animation : Behaviour
    {
        public bool Play(string name) { return false; }
        public bool PlayQueued(string name) { return false; }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
    }

    public static class GL
    {
        public const int LINES = 1, QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
    }
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
