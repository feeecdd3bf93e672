// Stand-in for the Unity engine: GameObject and Transform (hierarchy, active state, lookups, messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, selfActive = true;
        string goTag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            UnityHost.Register(this);
        }
        internal GameObject(string name, bool prefab) : this(name) { this.prefab = prefab; }

        // in the scene: not destroyed and not under a prefab
        internal bool Live { get { return !destroyed && !transform.root.gameObject.prefab; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { for (var t = transform; (object)t != null; t = t.parent) if (!t.go.selfActive) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            transform.RefreshTree();
        }
        /// <summary>
        /// Any string is stored as the tag in this stub, unlike Unity, where assigning a tag that
        /// is not defined in the project's tag list raises an error.
        /// </summary>
        public string tag { get { return goTag; } set { goTag = value; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            c.Refresh();
            return c;
        }
        internal static bool Is(object c, Type t) { return t.IsInstanceOfType(c) && !((Object)c).destroyed; }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => Is(c, t)); }
        public T GetComponent<T>() { var c = GetComponent(typeof(T)); return c == null ? default(T) : (T)(object)c; }
        public T[] GetComponents<T>() { return components.Where(c => Is(c, typeof(T))).Cast<T>().ToArray(); }
        IEnumerable<GameObject> Tree(bool inactive)
        {
            if (!inactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.children.ToArray())
                foreach (var g in ch.go.Tree(inactive)) yield return g;
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// The options argument is ignored in this stub, so a message that no script answers passes
        /// silently even with RequireReceiver, which in Unity logs an error.
        /// </summary>
        public void SendMessage(string method, object value, SendMessageOptions o)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                if (!c.destroyed) UnityHost.Message(c, method, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rootOnly = name.StartsWith("/");
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var g in UnityHost.LiveObjects())
                    if (g.name == parts[0] && g.activeInHierarchy && (!rootOnly || g.transform.parent == null))
                    {
                        var t = g.transform.Find(parts[1]);
                        if ((object)t != null && t.go.activeInHierarchy) return t.go;
                    }
                return null;
            }
            return UnityHost.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return UnityHost.LiveObjects().Where(g => g.goTag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Transform root { get { var t = this; while ((object)t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }

        // the world position, rotation and scale stay
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            if ((object)parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            position = pos; rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            RefreshTree();
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        internal void RefreshTree()
        {
            foreach (var c in go.components.ToList()) c.Refresh();
            foreach (var ch in children.ToList()) ch.RefreshTree();
        }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if ((object)t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            get { return (object)parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = (object)parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 v)
        {
            var p = localPosition + localRotation * Vector3.Scale(localScale, v);
            return (object)parentT == null ? p : parentT.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            var p = ((object)parentT == null ? v : parentT.InverseTransformPoint(v)) - localPosition;
            p = Quaternion.Inverse(localRotation) * p;
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
    }
}
