// Stands in for the Unity engine (UnityEngine): value types, math, random, logging, input, application,
// PlayerPrefs, WWW, 2D physics / rendering / audio / camera components that only hold their values,
// Social (UnityEngine.SocialPlatforms), SceneManager (UnityEngine.SceneManagement) and the UI (UnityEngine.UI).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // Unity order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            Func<float, double> h = a => a * Mathf.Deg2Rad / 2.0;
            var qx = new Quaternion((float)Math.Sin(h(x)), 0f, 0f, (float)Math.Cos(h(x)));
            var qy = new Quaternion(0f, (float)Math.Sin(h(y)), 0f, (float)Math.Cos(h(y)));
            var qz = new Quaternion(0f, 0f, (float)Math.Sin(h(z)), (float)Math.Cos(h(z)));
            return qy * qx * qz;
        }

        public Vector3 eulerAngles
        {
            get
            {
                double sx = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
                double ex = Math.Asin(sx);
                double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
                double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
                Func<double, float> deg = r => { float d = (float)(r * Mathf.Rad2Deg) % 360f; return d < 0f ? d + 360f : d; };
                return new Vector3(deg(ex), deg(ey), deg(ez));
            }
        }

        /// <summary>
        /// A zero forward vector divides by a zero magnitude here and gives NaN components, while
        /// Unity logs that the viewing vector is zero and returns the identity rotation.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward / forward.magnitude;
            Vector3 r = Cross(new Vector3(0f, 1f, 0f), f);
            if (r.magnitude < 1e-6f) r = new Vector3(1f, 0f, 0f);
            r = r / r.magnitude;
            Vector3 u = Cross(f, r);
            double tr = r.x + u.y + f.z;
            if (tr > 0) { double s = Math.Sqrt(tr + 1.0) * 2; return new Quaternion((float)((u.z - f.y) / s), (float)((f.x - r.z) / s), (float)((r.y - u.x) / s), (float)(0.25 * s)); }
            if (r.x > u.y && r.x > f.z) { double s = Math.Sqrt(1.0 + r.x - u.y - f.z) * 2; return new Quaternion((float)(0.25 * s), (float)((u.x + r.y) / s), (float)((f.x + r.z) / s), (float)((u.z - f.y) / s)); }
            if (u.y > f.z) { double s = Math.Sqrt(1.0 + u.y - r.x - f.z) * 2; return new Quaternion((float)((u.x + r.y) / s), (float)(0.25 * s), (float)((f.y + u.z) / s), (float)((f.x - r.z) / s)); }
            { double s = Math.Sqrt(1.0 + f.z - r.x - u.y) * 2; return new Quaternion((float)((f.x + r.z) / s), (float)((f.y + u.z) / s), (float)(0.25 * s), (float)((r.y - u.x) / s)); }
        }
        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        internal const float Deg2Rad = 0.017453292f;
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random(Host.seed);
        internal static void Reseed(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, while Unity's float
        /// Random.Range includes both min and max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages are printed only when the UNITY_LOG environment variable is "1", while
            // Unity logs every call.
            if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.WriteLine(message);
        }
        internal static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public struct LayerMask
    {
        // The layers the game names: Default is Unity's layer 0, the game's own layers are user layers 8 and 9.
        public static int NameToLayer(string layerName)
        {
            return layerName == "Default" ? 0 : layerName == "COLL_ITEM" ? 8 : layerName == "COLL_ITEM_E" ? 9 : -1;
        }
    }

    // ---- input ----

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public struct Touch
    {
        Vector2 pos;
        TouchPhase ph;
        internal Touch(Vector2 position, TouchPhase phase) { pos = position; ph = phase; }
        public Vector2 position { get { return pos; } }
        public TouchPhase phase { get { return ph; } }
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
        internal static List<KeyCode> keys = new List<KeyCode>(), nextKeys = new List<KeyCode>();
        internal static List<int> down = new List<int>(), up = new List<int>(), nextDown = new List<int>(), nextUp = new List<int>();
        internal static Vector3 mouse, nextMouse;

        internal static void NextFrame()
        {
            touches = nextTouches; nextTouches = new List<Touch>();
            keys = nextKeys; nextKeys = new List<KeyCode>();
            down = nextDown; nextDown = new List<int>();
            up = nextUp; nextUp = new List<int>();
            mouse = nextMouse;
        }
        internal static void Clear() { NextFrame(); NextFrame(); mouse = nextMouse = new Vector3(); }

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    // ---- application, prefs, web ----

    public enum SystemLanguage { English = 10, Korean = 23, Unknown = 42 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            // The language comes from the LANGUAGE environment variable, and only "Korean" or
            // English can result, while Unity reports the device's language.
            get { return Environment.GetEnvironmentVariable("LANGUAGE") == "Korean" ? SystemLanguage.Korean : SystemLanguage.English; }
        }
        /// <summary>
        /// Always reports a local-area network, while Unity reports the device's current
        /// connection, including NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// Always reports Android, whatever the machine running it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        [Obsolete("bundleIdentifier has been renamed to identifier")]
        public static string bundleIdentifier { get { return "com.example.game"; } }
        /// <summary>
        /// Only prints the URL, while Unity opens it in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Host.All<MonoBehaviour>()) if (!mb.destroyed) Host.Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            Host.quit = true;
        }
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { Host.LoadScene(); }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store s;
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { WriteIndented = true };
        static Store S { get { if (s == null) Load(); return s; } }
        /// <summary>
        /// PlayerPrefs holds only strings, kept in a JSON file named by the PLAYERPREFS environment
        /// variable. Without that variable, Save writes nothing and values last only for the run.
        /// </summary>
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }

        internal static void Load()
        {
            string f = FilePath;
            s = !string.IsNullOrEmpty(f) && File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), json) : new Store();
        }
        public static void Save()
        {
            string f = FilePath;
            if (!string.IsNullOrEmpty(f)) File.WriteAllText(f, JsonSerializer.Serialize(S, json));
        }

        public static string GetString(string key, string defaultValue) { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { S.strings[key] = value; }
    }

    public sealed class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
    }

    [Obsolete("Use UnityWebRequest, a fully featured replacement which is more efficient and has additional features")]
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }

        /// <summary>
        /// The POST is sent and awaited inside the constructor, blocking for up to the client's
        /// 10-second timeout, while Unity's WWW returns at once and completes later. A failed
        /// request leaves text empty and error set.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            this.url = Rewrite(url);
            try
            {
                using (HttpResponseMessage r = client.PostAsync(this.url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult())
                {
                    string body = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (r.IsSuccessStatusCode) text = body;
                    else { text = ""; error = (int)r.StatusCode + " " + r.ReasonPhrase; }
                }
            }
            catch (Exception e) { text = ""; error = e.Message; }
        }

        static string Rewrite(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            var s = new Uri(server);
            var u = new UriBuilder(url) { Scheme = s.Scheme, Host = s.Host, Port = s.Port };
            return u.Uri.ToString();
        }
    }

    // ---- 2D physics, rendering, audio, camera: values only ----

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        /// <summary>
        /// The force is ignored and velocity is never integrated, while Unity applies the force to
        /// the body.
        /// </summary>
        public void AddForce(Vector2 force) { }
    }

    public class Collision2D
    {
        GameObject other;
        Vector2 rel;
        internal Collision2D(GameObject other, Vector2 relativeVelocity) { this.other = other; rel = relativeVelocity; }
        public GameObject gameObject { get { return other; } }
        public Vector2 relativeVelocity { get { return rel; } }
    }

    public class Collider2D : Behaviour { public bool isTrigger { get; set; } }
    public sealed class PolygonCollider2D : Collider2D { }
    public sealed class BoxCollider2D : Collider2D { }
    public sealed class CircleCollider2D : Collider2D { }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }
    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public bool enableCollision { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
        public float breakTorque { get; set; } = float.PositiveInfinity;
    }
    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }
    public sealed class HingeJoint2D : AnchoredJoint2D
    {
        public bool useLimits { get; set; }
        public bool useMotor { get; set; }
        public JointMotor2D motor { get; set; }
        public JointAngleLimits2D limits { get; set; }
    }
    public sealed class FixedJoint2D : AnchoredJoint2D { }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite { get; set; }
    }
    public sealed class TrailRenderer : Renderer { }

    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is played, and isPlaying stays true until Stop is called, while in Unity it
        /// turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class Animator : Behaviour { }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.All<Camera>()) if (c.go.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public sealed class RectTransform : Transform { }

    public sealed class RectTransformUtility
    {
        // Nothing is laid out here, so no screen point falls inside a rectangle.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) { return false; }
    }

    // ---- social (sign-in): no account here ----

    public static class Social
    {
        static readonly SocialPlatforms.ILocalUser user = new LocalUser();
        public static SocialPlatforms.ILocalUser localUser { get { return user; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public static void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public static void ShowLeaderboardUI() { Console.WriteLine("Social: leaderboard UI asked for"); }
        public static void ShowAchievementsUI() { Console.WriteLine("Social: achievements UI asked for"); }

        class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        }
    }

    // ---- the scene's Inspector values, its prefabs and blank placeholders (used by Host.CreateScene) ----

    internal static class Inspector
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        internal static JsonElement? Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            using (JsonDocument d = JsonDocument.Parse(File.ReadAllText(path))) return d.RootElement.Clone();
        }

        // The "prefabs" section: each prefab is built under an inactive holder (an asset, not in the scene), then
        // the fields of its components are set, since they may point into any prefab.
        internal static void MakePrefabs(JsonElement? root)
        {
            prefabs.Clear();
            JsonElement all;
            if (!root.HasValue || !root.Value.TryGetProperty("prefabs", out all)) return;
            var shelf = new GameObject("Prefabs") { selfActive = false };
            var fill = new List<Action>();
            foreach (JsonProperty p in all.EnumerateObject()) prefabs[p.Name] = Build(p.Name, p.Value, shelf.tr, null, fill);
            foreach (Action a in fill) a();
        }

        static GameObject Build(string name, JsonElement spec, Transform parent, GameObject root, List<Action> fill)
        {
            var g = (GameObject)Child(new GameObject(name), parent.go);
            root = root ?? g;
            foreach (JsonProperty p in spec.EnumerateObject())
            {
                JsonElement v = p.Value;
                if (p.Name == "tag") g.tag = v.GetString();
                else if (p.Name == "active") g.selfActive = v.GetBoolean();
                else if (p.Name == "layer") g.layer = v.GetInt32();
                else if (p.Name == "position") g.tr.localPosition = new Vector3(v[0].GetSingle(), v[1].GetSingle(), 0f);
                else if (p.Name == "rotation") g.tr.eulerAngles = new Vector3(0f, 0f, v.GetSingle());
                else if (p.Name == "scale") g.tr.localScale = new Vector3(v[0].GetSingle(), v[1].GetSingle(), 1f);
                else if (p.Name == "children") foreach (JsonProperty c in v.EnumerateObject()) Build(c.Name, c.Value, g.tr, root, fill);
                else
                {
                    Type t = ComponentType(p.Name);
                    Component c = t == typeof(Transform) ? g.tr : Host.AddComponent(g, t, false);
                    GameObject r = root;
                    fill.Add(() => Set(c, v, null, null, c.go, r));
                }
            }
            return g;
        }

        static Type ComponentType(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name) ?? a.GetType("UnityEngine.UI." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            throw new InvalidOperationException("Inspector.json: no component type " + name);
        }

        // A component's public fields or properties from the JSON object of its values (see Value for the other arguments).
        static void Set(Component c, JsonElement values, List<MonoBehaviour> scene, List<GameObject> later, GameObject owner, GameObject root)
        {
            Type t = c.GetType();
            foreach (JsonProperty p in values.EnumerateObject())
            {
                var f = t.GetField(p.Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                var pr = f == null ? t.GetProperty(p.Name) : null;
                if (f == null && pr == null) throw new InvalidOperationException("Inspector.json: " + t.Name + " has no public field " + p.Name);
                try
                {
                    object o = Value(f != null ? f.FieldType : pr.PropertyType, p.Name, p.Value, scene, later, owner, root);
                    if (f != null) f.SetValue(c, o); else pr.SetValue(c, o);
                }
                catch (Exception e) when (!(e is InvalidOperationException))
                { throw new InvalidOperationException("Inspector.json: " + t.Name + "." + p.Name + ": " + e.Message, e); }
            }
        }

        internal static void Apply(MonoBehaviour mb, JsonElement? root, List<MonoBehaviour> scene, List<GameObject> later)
        {
            Type t = mb.GetType();
            JsonElement values;
            if (root.HasValue && root.Value.TryGetProperty(t.Name, out values)) Set(mb, values, scene, later, null, null);
            foreach (var f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                if (typeof(Object).IsAssignableFrom(f.FieldType) && ReferenceEquals(f.GetValue(mb), null))
                    f.SetValue(mb, Blank(f.FieldType, f.Name, scene, false));
        }

        // owner and root are set for a prefab's component: its blanks become children of owner, "#path" is found from root.
        static object Value(Type type, string name, JsonElement v, List<MonoBehaviour> scene, List<GameObject> later, GameObject owner, GameObject root)
        {
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                if (typeof(Object).IsAssignableFrom(e) && v.ValueKind == JsonValueKind.Number)
                {
                    var a = Array.CreateInstance(e, v.GetInt32());
                    for (int i = 0; i < a.Length; i++) a.SetValue(Child(Blank(e, name + "[" + i + "]", null, false), owner), i);
                    return a;
                }
                if (v.ValueKind != JsonValueKind.Array) throw Shape(name, v);
                var b = Array.CreateInstance(e, v.GetArrayLength());
                int j = 0;
                foreach (JsonElement x in v.EnumerateArray())
                    b.SetValue(typeof(Object).IsAssignableFrom(e) ? Value(e, name + "[" + j + "]", x, scene, later, owner, root) : Scalar(e, name, x), j++);
                return b;
            }
            if (typeof(Object).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.String) return Find(type, v.GetString(), root);
            if (type == typeof(GameObject) && v.ValueKind == JsonValueKind.Array)
            {
                // a closed scene object holding the named engine components (e.g. ["SpriteRenderer"])
                var g = (GameObject)Blank(type, name, scene, false);
                foreach (JsonElement c in v.EnumerateArray()) Host.AddComponent(g, typeof(GameObject).Assembly.GetType("UnityEngine." + c.GetString(), true), false);
                return g;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False) throw Shape(name, v);
                object o = Blank(type, name, scene, v.GetBoolean());
                GameObject g = o as GameObject ?? ((Component)o).go;
                if (owner != null) return Child(o, owner);
                if (g.selfActive && !scene.Contains(o as MonoBehaviour)) later.Add(g);
                return o;
            }
            return Scalar(type, name, v);
        }

        // "@Prefab" or "#child/path" in the current prefab ("#" its root): the object, or its component of the field's type.
        static object Find(Type type, string path, GameObject root)
        {
            GameObject g = null;
            if (path.StartsWith("@")) prefabs.TryGetValue(path.Substring(1), out g);
            else if (path.StartsWith("#") && root != null)
            {
                Transform t = root.tr;
#pragma warning disable 618 // Transform.FindChild, the lookup the scripts use
                foreach (string n in path.Substring(1).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) t = t == null ? null : t.FindChild(n);
#pragma warning restore 618
                g = t == null ? null : t.go;
            }
            if (g == null) throw new InvalidOperationException("Inspector.json: no prefab or object " + path + (root != null ? " in " + root._name : ""));
            if (type == typeof(GameObject)) return g;
            foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) return c;
            throw new InvalidOperationException("Inspector.json: " + path + " has no " + type.Name);
        }

        static object Child(object o, GameObject owner)
        {
            GameObject g = o as GameObject ?? (o is Component ? ((Component)o).go : null);
            if (owner != null && g != null) { g.tr.parentT = owner.tr; owner.tr.children.Add(g.tr); }
            return o;
        }

        static object Scalar(Type type, string name, JsonElement v)
        {
            if (type == typeof(string) && v.ValueKind == JsonValueKind.String) return v.GetString();
            if (type.IsEnum && v.ValueKind == JsonValueKind.String) return Enum.Parse(type, v.GetString());
            if (type == typeof(bool) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False)) return v.GetBoolean();
            if (v.ValueKind == JsonValueKind.Number)
            {
                if (type == typeof(int)) return v.GetInt32();
                if (type == typeof(long)) return v.GetInt64();
                if (type == typeof(float)) return (float)v.GetDouble();
                if (type == typeof(double)) return v.GetDouble();
            }
            throw Shape(name, v);
        }

        static Exception Shape(string name, JsonElement v) { return new InvalidOperationException("Inspector.json: value of the wrong shape for " + name + ": " + v.GetRawText()); }

        internal static object Blank(Type type, string name, List<MonoBehaviour> scene, bool active)
        {
            if (type == typeof(GameObject)) { var g = new GameObject(name); g.selfActive = active; return g; }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (scene != null) foreach (MonoBehaviour s in scene) if (s.GetType() == type) return s;
                var g = new GameObject(name);
                g.selfActive = active;
                return type == typeof(Transform) ? g.tr : Host.AddComponent(g, type, false);
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o._name = name;
            return o;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene name is ignored because Host.LoadScene takes none, while Unity loads the named
        /// scene.
        /// </summary>
        public static void LoadScene(string sceneName) { Host.LoadScene(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }
    public class Text : Graphic { public string text { get; set; } = ""; }
    public class Image : Graphic
    {
        public float fillAmount { get; set; } = 1f;
        public Sprite sprite { get; set; }
        /// <summary>
        /// Does nothing, while Unity resizes the image's RectTransform to its sprite's size.
        /// </summary>
        public void SetNativeSize() { }
    }
    public class Selectable : MonoBehaviour { }
    public class Button : Selectable { }
    public class Slider : Selectable { public float value { get; set; } }
    public class InputField : Selectable
    {
        Graphic ph;
        public string text { get; set; } = "";
        // The field's placeholder: a child holding a Text, made when first asked for.
        public Graphic placeholder
        {
            get
            {
                // Unity returns whatever placeholder was assigned, which may be null, while this
                // getter never returns null.
                if (ph == null)
                {
                    var g = new GameObject("Placeholder");
                    g.transform.parent = transform;
                    ph = g.AddComponent<Text>();
                }
                return ph;
            }
            set { ph = value; }
        }
    }
}
