// Stand-in for the rest of the Unity engine that the game calls: logging, time, input, prefs, json,
// resources, scenes, raycasts, camera, animator, nav mesh agent, audio (printed), line renderer and assets.
// No rendering, no physics simulation, no audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 by 720 here, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum KeyCode { None, Space, Escape, A, D, F, G, R, S, W }

    public static class Input
    {
        static HashSet<KeyCode> downs = new HashSet<KeyCode>(), ups = new HashSet<KeyCode>();
        internal static void Press(KeyCode key, bool down) { (down ? downs : ups).Add(key); }
        internal static void EndFrame() { downs.Clear(); ups.Clear(); }
        public static bool GetKeyDown(KeyCode key) { return downs.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return ups.Contains(key); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always NotReachable in this stub; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
    }

    // Kept in a file under ~/.config/unity3d/, as Unity does on Linux.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config/unity3d/DefaultCompany/ZC/prefs.json");
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            if (value == null) Prefs.Remove(key); else Prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Every set rewrites the whole file here, whereas Unity writes prefs to disk on Save
            // or on quit.
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Set(key, null); }
        public static void DeleteAll() { Prefs.Clear(); Set("", null); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key) { return HasKey(key) ? Prefs[key] : ""; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    // Public fields only, enums as numbers; lists and arrays missing from the json come back empty, as in Unity.
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility skips.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            T obj = JsonSerializer.Deserialize<T>(json, options);
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (field.GetValue(obj) == null && typeof(IList).IsAssignableFrom(field.FieldType))
                    field.SetValue(obj, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
            return obj;
        }
    }

    // Prefabs are what the host registered under a path; art nobody registered is a blank asset named after its path.
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset) && Host.prefabs.ContainsKey(path))
                loaded[path] = asset = new GameObject(path.Substring(path.LastIndexOf('/') + 1), () => Host.prefabs[path]());
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (ReferenceEquals(asset, null) && typeof(T) != typeof(Object))
            {
                loaded[path] = asset = (Object)Activator.CreateInstance(typeof(T));
                asset.name = path;
            }
            return asset as T;
        }
    }

    public static class LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer here, the first one 8, whereas Unity returns -1, so
            // GetMask on an undefined name still sets a bit.
            if (!layers.ContainsKey(layerName)) layers[layerName] = layers.Count + 7;
            return layers[layerName];
        }

        public static int GetMask(params string[] layerNames) { return layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n)); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Slab test against the box around the transform.
        internal bool Intersect(Ray ray, out float distance)
        {
            // The box ignores the transform's rotation and scale, unlike a Unity BoxCollider.
            Vector3 c = transform.position + center;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] mid = { c.x, c.y, c.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            // With near starting at 0, a ray whose origin is inside the box hits at distance 0,
            // whereas Unity's raycast does not report a collider it starts inside.
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (Math.Abs(o[i] - mid[i]) > half[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (mid[i] - half[i] - o[i]) / d[i], t2 = (mid[i] + half[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                if (collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0
                    && collider.Intersect(ray, out distance) && distance <= hitInfo.distance)
                    hitInfo = new RaycastHit { collider = collider, point = ray.GetPoint(distance), distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    // No simulation: a force only changes the velocity (mass 1).
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((pos.x / pixelWidth * 2 - 1) * tan * pixelWidth / pixelHeight, (pos.y / pixelHeight * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
    }

    // No controller asset: SetTrigger("TriggerX") or SetTrigger("X") enters state X, whose clip is over the next frame.
    public class Animator : Behaviour
    {
        static readonly int idle = StringToHash("Idle");
        int state = idle, enteredFrame;

        public Vector3 deltaPosition { get { return Vector3.zero; } }

        public static int StringToHash(string name)
        {
            return name.Aggregate(unchecked((int)2166136261), (hash, c) => unchecked((hash ^ c) * 16777619));
        }

        public void SetTrigger(string name)
        {
            state = StringToHash(name.StartsWith("Trigger") ? name.Substring(7) : name);
            enteredFrame = Time.frameCount;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { shortNameHash = state }; }

        internal override void Tick()
        {
            if (Time.frameCount > enteredFrame) state = idle;
        }
    }

    public class AudioClip : Object { }
    public class Font : Object { }
    public class Sprite : Object { }

    // The speaker: each clip that plays is printed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + clip.name); }
        public void Play() { Debug.Log("[sound] " + clip.name + (loop ? " (loop)" : "")); }
        public void Stop() { Debug.Log("[sound] stop " + clip.name); }
    }

    public class Shader
    {
        public string name;
        /// <summary>
        /// Always returns a shader, whereas Unity returns null for an unknown name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Shader shader) { name = shader.name; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>
        /// A name never set throws KeyNotFoundException here; Unity's GetFloat does not throw.
        /// </summary>
        public float GetFloat(string name) { return floats[name]; }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public struct GradientColorKey
    {
        public Color color; public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys;
        public GradientAlphaKey[] alphaKeys;
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];
        public Material material;
        public float widthMultiplier = 1f;
        public Gradient colorGradient;
        public int numPositions { get { return positions.Length; } set { Array.Resize(ref positions, value); } }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Host.sceneName; } }
        public GameObject[] GetRootGameObjects() { return Host.objects.Where(o => o.transform.parent == null).ToArray(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}

namespace UnityEngine.AI
{
    // Walks its transform straight to the destination; no root motion.
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool pathPending { get { return false; } }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : float.PositiveInfinity; } }

        internal override void Tick()
        {
            float step = Mathf.Min(speed * Time.deltaTime, remainingDistance - stoppingDistance);
            Vector3 direction = (target - transform.position).normalized;
            velocity = hasPath && step > 0 ? direction * speed : Vector3.zero;
            if (velocity.sqrMagnitude > 0) transform.position += direction * step;
        }
    }
}
