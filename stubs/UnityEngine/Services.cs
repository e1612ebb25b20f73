// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Debug, PlayerPrefs
// (kept in memory, written by Save to a file in persistentDataPath), Resources, JsonUtility
// (handed on to System.Text.Json), Physics.Raycast and LayerMask, and SceneManager.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { deltaTime = time = unscaledDeltaTime = unscaledTime = 0; timeScale = 1; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>
        /// An axis name that was never set gives 0 here, while Unity throws for an axis missing
        /// from the input settings; GetAxisRaw returns the same value, with no smoothing
        /// difference.
        /// </summary>
        public static float GetAxis(string axisName) => Host.Axes.TryGetValue(axisName, out var v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static Touch[] touches => Host.Touches;
        public static int touchCount => Host.Touches.Length;
        public static Touch GetTouch(int index) => Host.Touches[index];
    }

    public static class Screen
    {
        public static int width = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// The application's own folder here, not Unity's per-user writable data folder, so saved
        /// prefs land beside the binaries.
        /// </summary>
        public static string persistentDataPath => System.AppContext.BaseDirectory;
        public static void OpenURL(string url) => System.Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        /// <summary>
        /// Empty body: nothing is drawn, where Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Store S => store ??= System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();

        public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => S.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { DeleteKey(key); S.Ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); S.Floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); S.Strings[key] = value; }
        public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);
        public static void DeleteKey(string key) { S.Ints.Remove(key); S.Floats.Remove(key); S.Strings.Remove(key); }
        public static void DeleteAll() => store = new Store();
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(S));
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Text assets are found only as Resources/<path>.json beside the binaries, whereas
            // Unity also loads other text extensions from its Resources folders.
            if (typeof(T) != typeof(TextAsset)) return Load(path) as T;
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".json");
            return System.IO.File.Exists(file) ? (T)(Object)new TextAsset { name = path, text = System.IO.File.ReadAllText(file) } : null;
        }

        public static Object Load(string path) => Host.resources.TryGetValue(path, out var o) ? o : null;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        /// <summary>
        /// System.Text.Json also writes public properties that have setters, while Unity's
        /// JsonUtility writes only serialized fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };
        /// <summary>
        /// An unknown layer name is given a new number, from 8 upward, instead of Unity's -1.
        /// </summary>
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var n) ? n : layers[layerName] = layers.Count + 7;
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public static class Physics
    {
        /// <summary>Nearest enabled collider of a live object on a masked layer, each a box of its size around its position.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            var d = System.Numerics.Vector3.Normalize(ray.direction.V);
            foreach (var go in Host.scene.Where(g => g.live && (layerMask & 1 << g.layer) != 0).ToList())
                foreach (var c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    Vector3 lo = go.transform.position - c.size * 0.5f, hi = go.transform.position + c.size * 0.5f;
                    // near starts at 0, so a ray whose origin lies inside a box hits it at
                    // distance 0; Unity's Raycast ignores colliders that contain the ray's origin.
                    float near = 0, far = best;
                    if (!Slab(ray.origin.x, d.X, lo.x, hi.x, ref near, ref far) || !Slab(ray.origin.y, d.Y, lo.y, hi.y, ref near, ref far)
                        || !Slab(ray.origin.z, d.Z, lo.z, hi.z, ref near, ref far)) continue;
                    best = near;
                    hitInfo = new RaycastHit { point = ray.origin + Vector3.From(d) * near, distance = near, collider = c };
                }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (System.MathF.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            near = System.MathF.Max(near, System.MathF.Min(a, b));
            far = System.MathF.Min(far, System.MathF.Max(a, b));
            return near <= far;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static string active = "Splash";
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Loaded(string sceneName)
        {
            active = sceneName;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset() { active = "Splash"; sceneLoaded = null; }
    }
}
