// Stand-in for the Unity engine: the host that owns the scene and drives the frame loop (not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        public static float FrameTime = 1f / 30;
        static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> pendingDestroy = new List<Object>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string sceneName = "", pendingScene;
        static bool inFrame;
        static GameObject mouseTarget;

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            Time.Reset(); Input.Clear(); sceneName = ""; pendingScene = null; mouseTarget = null;
        }
        public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end) Step();
        }

        public static void Step()
        {
            inFrame = true;
            try { Frame(); } finally { inFrame = false; }
            if (pendingScene != null) { var n = pendingScene; pendingScene = null; LoadScene(n); }
        }
        static void Frame()
        {
            Time.BeginFrame(FrameTime);
            while (Time.NextFixed())
            {
                RunStarts();
                Each(b => Call(b, "FixedUpdate"), true);
                Resume(c => c.wait is WaitForFixedUpdate);
            }
            Time.EndFixed();
            RunStarts();
            MouseEvents();
            Each(b => Call(b, "Update"), true);
            Resume(c => c.waitFrame < Time.frameCount && (c.wait == null || c.wait is WaitForSeconds && c.waitUntil <= Time.time));
            Each(b => Call(b, "LateUpdate"), true);
            Each(b => { if (b.GetComponent<Camera>() != null) Call(b, "OnPostRender"); }, true);
            foreach (var d in pendingDestroy.ToList())
            {
                pendingDestroy.Remove(d);
                if (!d.destroyed) DestroyNow(d);
            }
        }

        // OnMouseDown to the collider under the mouse (main camera), OnMouseUp to the same object on release
        static void MouseEvents()
        {
            if (Input.GetMouseButtonDown(0))
            {
                var cam = Camera.main; RaycastHit hit;
                mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, Physics.DefaultRaycastLayers) ? hit.collider.gameObject : null;
                if (mouseTarget) mouseTarget.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonUp(0) && mouseTarget)
            {
                var t = mouseTarget; mouseTarget = null;
                t.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
            }
        }
        static void RunStarts()
        {
            Each(b =>
            {
                if (b.started) return;
                b.started = true;
                var r = Call(b, "Start") as IEnumerator;
                if (r != null) StartCoroutine(b, r);
            }, false);
        }
        static void Each(Action<MonoBehaviour> act, bool startedOnly)
        {
            foreach (var g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy && g.Live)
                    foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                        if (c.enabledNotified && !c.destroyed && (c.started || !startedOnly)) act(c);
        }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.Live).ToList(); }
        internal static IEnumerable<Object> FindObjects(Type t)
        {
            var live = LiveObjects().Where(g => g.activeInHierarchy);
            if (t == typeof(GameObject)) return live.Cast<Object>();
            return live.SelectMany(g => g.components.Where(c => GameObject.Is(c, t))).Cast<Object>();
        }

        internal static void ScheduleDestroy(Object o) { pendingDestroy.Add(o); }
        internal static void DestroyNow(Object o)
        {
            var go = o as GameObject;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (go != null)
            {
                // As in Unity, every script of the hierarchy gets OnDisable before any is destroyed.
                DisableAll(go);
                foreach (var ch in go.transform.children.ToList()) DestroyNow(ch.go);
                foreach (var c in go.components.ToList()) if (!(c is Transform)) DestroyNow(c);
                go.destroyed = go.transform.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            var b = o as Behaviour;
            if (b is Behaviour)
            {
                if (b.enabledNotified) { b.enabledNotified = false; Call(b, "OnDisable"); }
                StopCoroutines(b as MonoBehaviour);
                if (b.awoken) Call(b, "OnDestroy");
            }
            o.destroyed = true;
            var comp = o as Component;
            if (comp is Component)
                comp.go.components.Remove(comp);
        }

        static void DisableAll(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
                if (b.enabledNotified && !b.destroyed) { b.enabledNotified = false; Call(b, "OnDisable"); }
            foreach (var ch in go.transform.children.ToList()) DisableAll(ch.go);
        }

        // script methods, found by name through the class chain (private ones too)
        static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            string key = t.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (var ty = t; ty != null && m == null && ty != typeof(MonoBehaviour); ty = ty.BaseType)
                m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
            return methodCache[key] = m;
        }
        internal static object Call(Behaviour b, string name)
        {
            var m = b is MonoBehaviour ? FindMethod(b.GetType(), name, 0) : null;
            return m == null ? null : Invoke(m, b, null);
        }
        internal static void Message(MonoBehaviour b, string name, object value)
        {
            var m = FindMethod(b.GetType(), name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                Invoke(m, b, new[] { value });
            else if ((m = FindMethod(b.GetType(), name, 0)) != null) Invoke(m, b, null);
        }
        // as in Unity, an exception in a script is logged and the frame goes on
        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.Live) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.Where(c => !c.done && (!(c.wait is Coroutine) || ((Coroutine)c.wait).done)).ToList())
                if (!c.done && (c.wait is Coroutine || ready(c))) Advance(c);
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    Finish(c);
                    foreach (var waiter in coroutines.Where(x => x.wait == c).ToList()) Advance(waiter); // a waiting coroutine goes on at once
                    return;
                }
                if (c.done) return;
                var cur = top.Current;
                if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
                c.wait = cur; c.waitFrame = Time.frameCount;
                var w = cur as WaitForSeconds;
                if (w != null) c.waitUntil = Time.time + w.seconds;
                if (cur is Coroutine && ((Coroutine)cur).done) continue;
                return;
            }
        }
        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner).ToList()) Finish(c);
        }

        internal static void LoadScene(string name)
        {
            Action build;
            if (inFrame) { pendingScene = name; return; }
            if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: not registered with the host"); return; }
            foreach (var g in objects.Where(g => g.Live && g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(g);
            sceneName = name;
            Time.LevelLoaded();
            build();
        }
    }

    public static class Time
    {
        static float frameTime, fixedTime, unscaled, dt, levelLoad;
        static bool inFixed;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time { get { return inFixed ? fixedTime : frameTime; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt; } }
        public static float unscaledTime { get { return unscaled; } }
        /// <summary>
        /// Always the host's fixed FrameTime in this stub, whereas Unity measures the real time
        /// that passed since the last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return UnityHost.FrameTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoad; } }
        internal static int frameCount { get; private set; }
        internal static void Reset() { frameTime = fixedTime = unscaled = dt = levelLoad = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; inFixed = false; }
        /// <summary>
        /// Each frame advances time by exactly the given frame length times timeScale, unlike
        /// Unity, which measures the real time between frames and caps it with maximumDeltaTime.
        /// </summary>
        internal static void BeginFrame(float frame) { dt = frame * timeScale; frameTime += dt; unscaled += frame; frameCount++; }
        internal static bool NextFixed()
        {
            if (fixedTime + fixedDeltaTime > frameTime + 1e-5f) return false;
            fixedTime += fixedDeltaTime; inFixed = true; return true;
        }
        internal static void EndFixed() { inFixed = false; }
        internal static void LevelLoaded() { levelLoad = frameTime; }
    }
}
