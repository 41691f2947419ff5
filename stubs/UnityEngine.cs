// Stands in for the Unity engine (UnityEngine): objects, components, scripts and their messages, coroutines,
// time, and the frame loop that a host drives through the stand-in-only class Host (bottom of this file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = "";
        internal bool destroyed;

        public string name
        {
            get { var c = this as Component; return c != null && c.go != null ? c.go._name : _name; }
            set { var c = this as Component; if (c != null && c.go != null) c.go._name = value; else _name = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            // A zero-delay Destroy outside a frame takes effect at once here, while Unity always
            // delays the actual destruction until after the current Update loop.
            if (t <= 0f && !Host.inFrame) Host.DestroyNow(obj);
            else Host.destroys.Add(new KeyValuePair<Object, double>(obj, Host.time + Math.Max(t, 0f)));
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Host.Clone(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool selfActive = true;
        internal Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            _name = name;
            Host.objects.Add(this);
            tr = new Transform();
            Host.Attach(this, tr);
        }

        /// <summary>
        /// Any string is accepted as a tag here, and FindGameObjectWithTag with an unknown tag
        /// gives null or an empty array, whereas Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get { return activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (destroyed || selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        /// <summary>
        /// Inactive children are searched here as well, unlike Unity, whose GetComponentInChildren
        /// without includeInactive only returns components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform ch in tr.children) { c = ch.go.GetComponentInChildren<T>(); if (c != null) return c; }
            return default(T);
        }
        public T AddComponent<T>() where T : Component { return (T)Host.AddComponent(this, typeof(T), true); }

        public static GameObject Find(string name)
        {
            // The name is matched whole here, so a path such as "Parent/Child" finds nothing,
            // while Unity's GameObject.Find treats a name containing '/' as a hierarchy path.
            foreach (GameObject g in Host.objects) if (!g.destroyed && g._name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Host.objects) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Host.objects) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.tr; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public enum Space { World = 0, Self = 1 }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 euler;

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position
        {
            // World position here is only the sum of local offsets up the parent chain; unlike
            // Unity, the parents' rotation and scale are not applied.
            get { return parentT == null ? local : parentT.position + local; }
            set { local = parentT == null ? value : value - parentT.position; }
        }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// These angles and rotation are the object's own, with no parent rotation combined in,
        /// whereas Unity's eulerAngles and rotation are world-space values.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Norm(value.x), Norm(value.y), Norm(value.z)); }
        }
        public Quaternion rotation { get { return Quaternion.Euler(euler.x, euler.y, euler.z); } set { eulerAngles = value.eulerAngles; } }
        static float Norm(float a) { a %= 360f; return a < 0f ? a + 360f : a; }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                if (value == parentT) return;
                Vector3 world = position;
                bool was = go.activeInHierarchy;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = world;
                if (was != go.activeInHierarchy) Host.ActivationChanged(go, !was);
            }
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (euler.x == 0f && euler.y == 0f && eulers.x == 0f && eulers.y == 0f) { eulerAngles = new Vector3(0f, 0f, euler.z + eulers.z); return; }
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
        }

        [Obsolete("FindChild has been deprecated. Use Find instead.")]
        public Transform FindChild(string name)
        {
            foreach (Transform c in children) if (!c.destroyed && c.go._name == name) return c;
            return null;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && !destroyed && go.activeInHierarchy) Host.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Host.routines) if (c.owner == this && c.name == methodName) c.done = true;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal double until;
        internal long stepFrame;
        internal bool done;
        internal Coroutine waiter;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        public static float deltaTime { get { return Host.inFixed ? fixedDeltaTime : Host.delta; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>Stand-in only: the host's handle on the engine (frame loop, scene creation, input, inspection).</summary>
    public static class Host
    {
        public static float step = 0.02f;
        public static Action sceneBuilder;
        public static bool quit;
        public static string inspectorPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Inspector.json");
        public static int seed;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static bool inFrame, inFixed, sceneLoad;
        internal static double time, realTime;
        internal static float delta;
        internal static long frame;

        // ---- frame loop ----

        public static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame called inside a frame");
            inFrame = true;
            try
            {
                frame++;
                delta = step * Time.timeScale;
                time += delta;
                realTime += step;
                Input.NextFrame();

                foreach (MonoBehaviour mb in Scripts())
                    if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && mb.go.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
                // FixedUpdate runs exactly once per frame here whenever timeScale is above zero,
                // while Unity runs it zero or more times per frame depending on how much game time
                // has built up against fixedDeltaTime.
                if (Time.timeScale > 0f)
                {
                    inFixed = true;
                    Pass("FixedUpdate");
                    inFixed = false;
                    Resume(c => c.wait is WaitForFixedUpdate);
                }
                Pass("Update");
                Resume(c => c.stepFrame < frame && Ready(c));
                Pass("LateUpdate");
                Resume(c => c.wait is WaitForEndOfFrame);
                EndOfFrame();
            }
            finally { inFrame = false; inFixed = false; }
        }

        // The app goes to the background (true) or comes back (false): OnApplicationPause to every live script.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Scripts()) if (!mb.destroyed) Send(mb, "OnApplicationPause", paused);
        }

        public static void Seconds(float s)
        {
            double end = realTime + s - 1e-6;
            while (realTime < end) Frame();
        }

        public static bool Until(Func<bool> cond, float maxSeconds = 30f)
        {
            double end = realTime + maxSeconds - 1e-6;
            while (!cond() && realTime < end) Frame();
            return cond();
        }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (Component c in components) { var mb = c as MonoBehaviour; if (mb != null && !mb.destroyed) list.Add(mb); }
            return list;
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.destroyed && mb.started && mb.enabled && mb.go.activeInHierarchy) Send(mb, message);
        }

        static bool Ready(Coroutine c)
        {
            object w = c.wait;
            if (w is WaitForSeconds) return time >= c.until - 1e-6;
            if (w is WaitForSecondsRealtime) return realTime >= c.until - 1e-6;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
            return true; // null, a finished WWW, anything else: next frame
        }

        static void Resume(Predicate<Coroutine> ready)
        {
            foreach (Coroutine c in routines.ToArray()) if (!c.done && ready(c)) Step(c);
            routines.RemoveAll(c => c.done);
        }

        static void EndOfFrame()
        {
            var due = destroys.FindAll(d => d.Value <= time + 1e-6);
            destroys.RemoveAll(d => d.Value <= time + 1e-6);
            foreach (var d in due) DestroyNow(d.Key);
            if (sceneLoad) LoadSceneNow();
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // ---- scripts and messages ----

        static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name) { m = mi; break; }
            return byName[name] = m;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        // As Unity's console collapses them: an exception seen before is only counted, and FlushLog says how often it came.
        static readonly Dictionary<string, int> errors = new Dictionary<string, int>();

        internal static void LogException(Exception e)
        {
            // the same exception from the same code, however reflection reached it
            string where = string.Join("\n", Array.FindAll((e.StackTrace ?? "").Split('\n'), l => l.Contains(".cs:line")));
            string text = e.GetType().Name + ": " + e.Message + "\n" + where;
            int n;
            if (errors.TryGetValue(text, out n)) { errors[text] = n + 1; return; }
            errors[text] = 0;
            Console.Error.WriteLine(text);
        }

        public static void FlushLog()
        {
            foreach (string text in new List<string>(errors.Keys))
            {
                if (errors[text] == 0) continue;
                string[] lines = text.Split('\n');
                Console.Error.WriteLine("(" + errors[text] + " more times: " + lines[0].Split(':')[0] + (lines.Length > 1 ? lines[lines.Length - 1] : "") + ")");
                errors[text] = 0;
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (!mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (Component c in g.comps.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || g.activeInHierarchy != nowActive) continue;
                if (nowActive) Awaken(mb);
                else
                {
                    StopAll(mb);
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                }
            }
            foreach (Transform ch in g.tr.children.ToArray())
                if (ch.go.selfActive && !ch.destroyed) ActivationChanged(ch.go, nowActive);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine c in routines) if (c.owner == mb) c.done = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            c.stepFrame = frame;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (c.done) return; // stopped from inside its own step
            if (!more)
            {
                c.done = true;
                Coroutine w = c.waiter;
                if (w != null && !w.done && w.wait == c) Step(w);
                return;
            }
            object y = c.routine.Current;
            c.wait = y;
            if (y is WaitForSeconds) c.until = time + ((WaitForSeconds)y).seconds;
            else if (y is WaitForSecondsRealtime) c.until = realTime + ((WaitForSecondsRealtime)y).seconds;
            else if (y is Coroutine) ((Coroutine)y).waiter = c;
        }

        // ---- objects ----

        internal static Component AddComponent(GameObject g, Type type, bool messages)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(g, c);
            var mb = c as MonoBehaviour;
            if (messages && mb != null && g.activeInHierarchy) Awaken(mb);
            return c;
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.comps.Add(c);
            components.Add(c);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var g = obj as GameObject;
            if (g != null)
            {
                if (g.activeInHierarchy) { g.selfActive = false; ActivationChanged(g, false); }
                foreach (Transform ch in g.tr.children.ToArray()) DestroyNow(ch.go);
                if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
                // No OnDestroy message is sent here, whereas Unity calls OnDestroy on each script
                // of a destroyed GameObject that had been active.
                foreach (Component c in g.comps) { c.destroyed = true; var mb = c as MonoBehaviour; if (mb != null) StopAll(mb); }
                g.destroyed = true;
                return;
            }
            var comp = obj as Component;
            if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
            if (comp != null)
            {
                var mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    StopAll(mb);
                    // Only OnDisable is sent here; Unity also calls OnDestroy on a destroyed
                    // script that has been awake.
                    if (mb.awoken && mb.enabled && mb.go.activeInHierarchy) Send(mb, "OnDisable");
                }
                comp.go.comps.Remove(comp);
            }
            obj.destroyed = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var comp = original as Component;
            var g = original as GameObject ?? (comp != null ? comp.go : null);
            if (g == null)
            {
                return (Object)MemberwiseCopy(original);
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(g, map, true);
            foreach (var pair in map)
                if (pair.Value is Component) FixFields(pair.Value, map);
            copy.tr.localPosition = position.HasValue ? position.Value : g.tr.position;
            if (rotation.HasValue) copy.tr.rotation = rotation.Value;
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return comp != null ? map[comp] : copy;
        }

        static MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCopy(object o) { return memberwise.Invoke(o, null); }

        static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map, bool top)
        {
            var copy = (GameObject)MemberwiseCopy(g);
            copy._name = top ? g._name + "(Clone)" : g._name;
            copy.comps = new List<Component>();
            objects.Add(copy);
            map[g] = copy;
            foreach (Component c in g.comps)
            {
                if (c.destroyed) continue;
                // Every field is copied here, private and non-serialized ones included, whereas
                // Unity's Instantiate copies only serialized state, so such fields start at their
                // initial values in a Unity clone.
                var cc = (Component)MemberwiseCopy(c);
                var mb = cc as MonoBehaviour;
                if (mb != null) { mb.awoken = false; mb.started = false; }
                Attach(copy, cc);
                map[c] = cc;
                if (c == g.tr)
                {
                    copy.tr = (Transform)cc;
                    copy.tr.parentT = null;
                    copy.tr.children = new List<Transform>();
                }
            }
            foreach (Transform ch in g.tr.children)
            {
                if (ch.destroyed) continue;
                GameObject cg = CloneTree(ch.go, map, false);
                cg.tr.parentT = copy.tr;
                copy.tr.children.Add(cg.tr);
            }
            return copy;
        }

        static void FixFields(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "parentT" || f.Name == "children") continue;
                    object v = f.GetValue(o);
                    if (v is Object) { Object m; if (map.TryGetValue((Object)v, out m)) f.SetValue(o, m); }
                    else if (v is Array)
                    {
                        var a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) { var e = a.GetValue(i) as Object; Object m; if (e != null && map.TryGetValue(e, out m)) a.SetValue(m, i); }
                        f.SetValue(o, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType)
                    {
                        var l = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v) { Object m; l.Add(e is Object && map.TryGetValue((Object)e, out m) ? m : e); }
                        f.SetValue(o, l);
                    }
                }
        }

        // ---- scenes ----

        internal static void LoadScene()
        {
            if (inFrame) sceneLoad = true; else LoadSceneNow();
        }

        static void LoadSceneNow()
        {
            sceneLoad = false;
            DestroyAll();
            if (sceneBuilder != null) sceneBuilder();
        }

        static void DestroyAll()
        {
            // Objects are marked destroyed here without OnDisable or OnDestroy, unlike a Unity
            // scene change, which sends both to the scripts of the unloaded scene.
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
            objects.Clear();
            components.Clear();
            foreach (Coroutine c in routines) c.done = true;
            routines.Clear();
            destroys.Clear();
        }

        public static void Reset()
        {
            DestroyAll();
            sceneLoad = false;
            inFrame = inFixed = false;
            time = realTime = 0;
            delta = 0f;
            frame = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.Clear();
            quit = false;
            sceneBuilder = null;
            errors.Clear();
            PlayerPrefs.Load();
            Random.Reseed(seed);
            Purchasing.UnityPurchasing.Clear();
        }

        public static T Create<T>() where T : MonoBehaviour { return (T)MakeScene(typeof(T))[0]; }

        public static void CreateScene(params Type[] scripts) { MakeScene(scripts); }

        static List<MonoBehaviour> MakeScene(params Type[] scripts)
        {
            var made = new List<MonoBehaviour>();
            foreach (Type t in scripts) made.Add((MonoBehaviour)AddComponent(new GameObject(t.Name), t, false));
            var inspector = Inspector.Load(inspectorPath);
            Inspector.MakePrefabs(inspector);
            var later = new List<GameObject>();
            foreach (MonoBehaviour mb in made) Inspector.Apply(mb, inspector, made, later);
            foreach (MonoBehaviour mb in made) if (!mb.destroyed && mb.go.activeInHierarchy) Awaken(mb);
            foreach (GameObject g in later) if (!g.destroyed && g.activeInHierarchy) ActivationChanged(g, true);
            return made;
        }

        // ---- input and inspection ----

        public static void Touch(Vector2 position, TouchPhase phase) { Input.nextTouches.Add(new Touch(position, phase)); }
        public static void Key(KeyCode key) { Input.nextKeys.Add(key); }
        public static void Mouse(int button, bool down, Vector3 position)
        {
            (down ? Input.nextDown : Input.nextUp).Add(button);
            Input.nextMouse = position;
        }

        public static void Collide(GameObject target, GameObject other, Vector2 relativeVelocity)
        {
            if (target == null || !target.activeInHierarchy) return;
            Collider2D trigger = null;
            foreach (Component c in target.comps) if (c is Collider2D && ((Collider2D)c).isTrigger) trigger = other.GetComponent<Collider2D>();
            foreach (Component c in other.comps) if (c is Collider2D && ((Collider2D)c).isTrigger) trigger = (Collider2D)c;
            var coll = new Collision2D(other, relativeVelocity);
            foreach (Component c in target.comps.ToArray())
            {
                var mb = c as MonoBehaviour;
                // Disabled scripts get no collision or trigger message here, while Unity sends
                // these events to disabled MonoBehaviours as well.
                if (mb == null || mb.destroyed || !mb.enabled) continue;
                if (trigger != null) Send(mb, "OnTriggerEnter2D", trigger); else Send(mb, "OnCollisionEnter2D", coll);
            }
        }

        public static List<T> All<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) list.Add((T)(object)c);
            return list;
        }
    }
}
