// Stand-in for the Unity engine: camera, screen, application, logging, saved preferences, resources, scenes, physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int cullingMask = -1;
        public static Camera main
        {
            get
            {
                var all = allCameras;
                // Unity gives null when no enabled camera is tagged MainCamera; this stub falls
                // back to the first enabled camera of any tag.
                return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
            }
        }
        public static Camera[] allCameras { get { return UnityHost.FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }

        /// <summary>
        /// Only an orthographic projection is modelled; Unity also handles perspective cameras,
        /// which this stub does not.
        /// </summary>
        Vector3 HalfSize { get { return new Vector3(orthographicSize * (Screen.width / (float)Screen.height), orthographicSize, 1); } }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var h = HalfSize;
            return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var l = Quaternion.Inverse(transform.rotation) * (w - transform.position); var h = HalfSize;
            return new Vector3((l.x / h.x + 1) / 2, (l.y / h.y + 1) / 2, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0.3f)), transform.forward); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Application
    {
        /// <summary>
        /// The call is only logged and the program keeps running.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public static class Debug
    {
        public static readonly List<string> Messages = new List<string>();
        static void Write(string kind, object m)
        {
            var s = kind + (m == null ? "Null" : m.ToString());
            lock (Messages) { Messages.Add(s); if (Messages.Count > 1000) Messages.RemoveAt(0); }
            if (Environment.GetEnvironmentVariable("GAME_DEBUG_LOG") == "1") Console.Error.WriteLine(s);
        }
        public static void Log(object m) { Write("", m); }
        public static void LogError(object m) { Write("Error: ", m); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) store[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return store;
            }
        }
        /// <summary>
        /// Every set writes the whole store to disk at once, where Unity writes on Save or on quit.
        /// </summary>
        static void Set(string key, string kind, string v) { Store[key] = kind + v; Save(); }
        static string Get(string key, string kind) { string v; return Store.TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(1) : null; }
        public static void SetInt(string key, int v) { Set(key, "i", v.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string v) { Set(key, "s", v); }
        public static int GetInt(string key, int def) { var v = Get(key, "i"); return v == null ? def : int.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { return Get(key, "s") ?? def; }
        public static void DeleteAll() { Store.Clear(); Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Store.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { Object o; return UnityHost.resources.TryGetValue(path, out o) && o ? o : null; }
        public static T Load<T>(string path) where T : Object
        {
            var o = Load(path);
            return o is GameObject && typeof(Component).IsAssignableFrom(typeof(T)) ? ((GameObject)o).GetComponent<T>() : o as T;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }
    public static class Physics
    {
        internal const int DefaultRaycastLayers = -5;
        /// <summary>
        /// Each collider is tested as its axis-aligned world bounding box, not its exact shape as
        /// in Unity, and the nearest hit within maxDistance is returned.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in UnityHost.FindObjects(typeof(Collider)))
            {
                float d;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d });
            }
            hit = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Count > 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = UnityHost.sceneName }; }
        public static void LoadScene(string sceneName) { UnityHost.LoadScene(sceneName); }
    }
}
