// Stand-in for the Unity engine: objects, components, behaviours and their lifecycle in the host's scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed, dontDestroy;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }
        public HideFlags hideFlags { get; set; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o == null ? IsNull(this) : ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

        public static void Destroy(Object obj) { if (!IsNull(obj)) UnityHost.ScheduleDestroy(obj); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, whereas in Unity it decides
        /// whether an asset, rather than only a scene object, may be destroyed immediately.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) UnityHost.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var c = obj as Component; var go = c != null ? c.gameObject : obj as GameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true; else obj.dontDestroy = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return UnityHost.FindObjects(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return UnityHost.FindObjects(typeof(T)).Cast<T>().ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        internal virtual void Refresh() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, started, enabledNotified;
        public bool enabled { get { return m_Enabled; } set { if (m_Enabled != value) { m_Enabled = value; Refresh(); } } }
        internal bool Live { get { return !destroyed && go.Live && go.activeInHierarchy; } }

        internal override void Refresh()
        {
            if (destroyed || !go.Live || !go.activeInHierarchy)
            {
                if (enabledNotified) { enabledNotified = false; UnityHost.Call(this, "OnDisable"); }
                if (!destroyed) UnityHost.StopCoroutines(this as MonoBehaviour);
                return;
            }
            if (!awoken) { awoken = true; UnityHost.Call(this, "Awake"); if (destroyed || !go.activeInHierarchy) return; }
            if (enabledNotified != m_Enabled)
            {
                enabledNotified = m_Enabled;
                UnityHost.Call(this, m_Enabled ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { UnityHost.StopCoroutines(this); }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate { }
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal float waitUntil;
        internal int waitFrame;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
