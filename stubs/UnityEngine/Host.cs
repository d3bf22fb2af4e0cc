// Stand-in for the Unity player around the scripts: it keeps the world of objects, runs frames at a fixed
// step (Start, physics, Update, invokes, coroutines, then destroys and scene loads at the end of the frame),
// builds each scene with the builder the start or a test registered (scenes are not written), and plays
// the device: screen, network, touches, taps, the back key and focus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static class Host
    {
        class Finger { public int id; public Vector2 pos, last; public bool began, moved, released, gone; }
        class Timer { public MonoBehaviour owner; public string method; public double at; public float repeat; public Object target; }

        static readonly List<GameObject> world = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        static readonly List<Action> later = new List<Action>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Finger> fingers = new List<Finger>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static Tuple<int, string, bool> pending;
        static int building, asset;

        public static float Step = 1 / 60f;
        public static bool Verbose, HasQuit;
        public static string PrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Path.GetTempPath(), "playerprefs-" + Environment.ProcessId + ".json");
        public static readonly List<string> OpenedUrls = new List<string>(), Errors = new List<string>();

        /// <summary>A fresh player: no objects, scenes or prefabs, default device, statics of the scripts and plug-ins re-initialized.</summary>
        public static void Reset(bool keepPrefs = false)
        {
            world.Clear(); scenes.Clear(); prefabs.Clear(); assets.Clear(); later.Clear(); timers.Clear(); doomed.Clear();
            fingers.Clear(); keys.Clear(); coroutines.Clear(); pending = null; building = asset = 0;
            Input.current = new Touch[0]; Input.down.Clear(); Input.axes.Clear(); Input.mousePosition = Vector3.zero;
            Time.now = 0; Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = 0;
            Application.loadedLevel = -1; Application.loadedLevelName = ""; Application.targetFrameRate = 0;
            Device(800, 480, 240, "Phone");
            Online(true);
            AudioListener.volume = 1;
            OpenedUrls.Clear(); Errors.Clear(); HasQuit = false;
            Physics.Reset();
            if (!keepPrefs) File.Delete(PrefsPath);
            PlayerPrefs.Load();
            foreach (Type t in typeof(Host).Assembly.GetTypes().Where(t => t.Namespace != "UnityEngine" && !t.ContainsGenericParameters))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null) continue;
                // Reflection will not run a type initializer twice; a call to it from IL does.
                DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = init.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                init.Invoke(null, null);
            }
        }

        /// <summary>The next start of the app: PlayerPrefs saved and read back, everything else new, the same scenes.</summary>
        public static void Restart()
        {
            PlayerPrefs.Save();
            var s = scenes.ToList(); var p = prefabs.ToList();
            Reset(true);
            foreach (var k in s) scenes[k.Key] = k.Value;
            foreach (var k in p) prefabs[k.Key] = k.Value;
            Start();
        }

        public static void Scene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string name, Func<GameObject> build) { prefabs[name] = build; }
        public static void Start() { Load(0, Application.Scenes()[0], false); }

        public static void Device(int width, int height, float dpi, string model)
        {
            Screen.width = width; Screen.height = height; Screen.dpi = dpi; SystemInfo.deviceModel = model;
        }
        public static void Online(bool on) { Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void NextFrame(Action a) { later.Add(a); }

        /// <summary>Builds objects as a scene does: fields are set before any Awake, then the active ones wake.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); } finally { building--; }
            if (building == 0) foreach (GameObject g in Live().Where(g => g.activeInHierarchy)) Wake(g);
        }

        public static void Frames(int n) { for (int i = 0; i < n && !HasQuit; i++) Frame(); }
        public static void Seconds(float s) { Frames((int)Math.Round(s / Step)); }

        public static void Frame()
        {
            if (HasQuit) return;
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.now += Time.deltaTime;
            List<Action> due = later.ToList(); later.Clear();
            foreach (Action a in due) Guard(a);
            UpdateInput();
            foreach (MonoBehaviour b in Running().Where(b => !b.started)) if (Runs(b)) { b.started = true; b.Call("Start", null); }
            // Physics runs exactly once per frame here, and FixedUpdate is never sent. Unity steps
            // physics and calls FixedUpdate on their own fixed timestep, which can run several
            // times or not at all in one frame.
            Physics.Step();
            foreach (MonoBehaviour b in Running().Where(b => b.started)) if (Runs(b)) b.Call("Update", null);
            foreach (MonoBehaviour b in Running().Where(b => b.started)) if (Runs(b)) b.Call("LateUpdate", null);
            foreach (Timer t in timers.Where(t => t.owner != null && t.at <= Time.now + 1e-6).ToList())
            {
                if (!t.owner) { timers.Remove(t); continue; }
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                t.owner.Call(t.method, null);
            }
            // Coroutines resume only after LateUpdate and the invokes. In Unity, a coroutine
            // waiting on yield null or WaitForSeconds resumes right after Update, before
            // LateUpdate.
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.owner && c.owner.gameObject.activeInHierarchy && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done || !c.owner);
            EndOfFrame();
        }

        /// <summary>After a frame, a finger taps the object: one touch on the screen, OnMouseDown then OnMouseUp to it, then a frame.</summary>
        public static void Tap(GameObject g)
        {
            Frame();
            Touch[] saved = Input.current;
            Input.current = saved.Concat(new[] { new Touch { fingerId = 99, phase = TouchPhase.Began } }).ToArray();
            Send(g, "OnMouseDown", null);
            Input.current[Input.current.Length - 1].phase = TouchPhase.Ended;
            Send(g, "OnMouseUp", null);
            Input.current = saved;
            Frame();
        }

        /// <summary>The mouse or finger on the object moves to a screen point: OnMouseDrag to it, then a frame.</summary>
        public static void Drag(GameObject g, Vector2 to)
        {
            Input.mousePosition = to;
            Send(g, "OnMouseDrag", null);
            Frame();
        }

        /// <summary>A finger goes down at a screen point and stays until Release; Move drags it.</summary>
        public static int Touch(Vector2 at)
        {
            Finger f = new Finger { id = fingers.Count == 0 ? 0 : fingers.Max(x => x.id) + 1, pos = at, last = at, began = true };
            fingers.Add(f);
            return f.id;
        }
        public static void Move(int id, Vector2 to) { Finger f = fingers.First(x => x.id == id); f.pos = to; f.moved = true; }
        public static void Release(int id) { fingers.First(x => x.id == id).released = true; }

        /// <summary>The back key, down for one frame.</summary>
        public static void Back() { keys.Add(KeyCode.Escape); Frame(); }

        public static void Focus(bool focus)
        {
            foreach (GameObject g in Live().Where(g => g.activeInHierarchy)) { Send(g, "OnApplicationFocus", focus); Send(g, "OnApplicationPause", !focus); }
        }

        static void UpdateInput()
        {
            fingers.RemoveAll(f => f.gone);
            Input.current = fingers.Select(f => new Touch
            {
                fingerId = f.id, position = f.pos, deltaPosition = f.pos - f.last,
                phase = f.began ? TouchPhase.Began : f.released ? TouchPhase.Ended : f.moved ? TouchPhase.Moved : TouchPhase.Stationary
            }).ToArray();
            foreach (Finger f in fingers) { f.gone = f.released; f.began = f.moved = false; f.last = f.pos; }
            Input.down = new HashSet<KeyCode>(keys);
            keys.Clear();
        }

        internal static List<GameObject> Live() { return world.Where(g => !g.destroyed).ToList(); }
        static List<MonoBehaviour> Running() { return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Runs).ToList(); }
        static bool Runs(MonoBehaviour b) { return b && b.awake && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Send(GameObject g, string message, object value)
        {
            if (g) foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awake).ToList()) b.Call(message, value);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Register(GameObject g)
        {
            if (asset > 0) return;
            g.inWorld = true;
            world.Add(g);
        }

        // Unity's serialization leaves public strings empty, public arrays empty and serializable classes made.
        internal static void Serialized(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(f => f.GetValue(c) == null))
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsSerializable && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (building > 0 || b.awake || !b.gameObject.inWorld) return;
            b.awake = true;
            b.Call("Awake", null);
            if (b.enabled && b.gameObject.activeInHierarchy) b.Call("OnEnable", null);
        }

        static void Wake(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Awake(b);
        }

        internal static void ActivationChanged(GameObject g, bool active)
        {
            if (building > 0 || !g.inWorld) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !b.awake) Awake(b);
                else if (b.awake && b.enabled) b.Call(active ? "OnEnable" : "OnDisable", null);
                if (!active) b.StopAllCoroutines();
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            timers.Add(new Timer { owner = b, method = method, at = Time.now + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour b, string method) { timers.RemoveAll(t => t.owner == b && (method == null || t.method == method)); }

        internal static void Destroy(Object o, float t)
        {
            if (t > 0) timers.Add(new Timer { target = o, at = Time.now + t });
            else doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            GameObject g = o as GameObject;
            foreach (Component c in g != null ? g.transform.Tree().SelectMany(t => t.gameObject.components).ToList() : new List<Component> { (Component)o })
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awake && b.enabled && b.gameObject.activeInHierarchy) b.Call("OnDisable", null);
                if (b != null && b.awake) b.Call("OnDestroy", null);
                c.destroyed = true;
            }
            if (g != null)
            {
                foreach (Transform t in g.transform.Tree()) t.gameObject.destroyed = true;
                g.transform.parent = null;
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        internal static void RequestLoad(int index, string name, bool additive)
        {
            if (index < 0) { Debug.LogError("Level '" + name + "' is not in the build settings"); return; }
            pending = Tuple.Create(index, name, additive);
        }

        static void EndOfFrame()
        {
            foreach (Timer t in timers.Where(t => t.target != null && t.at <= Time.now + 1e-6).ToList()) { timers.Remove(t); doomed.Add(t.target); }
            Reap();
            if (pending == null) return;
            Tuple<int, string, bool> p = pending; pending = null;
            Load(p.Item1, p.Item2, p.Item3);
        }

        static void Reap()
        {
            List<Object> d = doomed.ToList(); doomed.Clear();
            foreach (Object o in d) DestroyNow(o);
            world.RemoveAll(g => g.destroyed);
        }

        // Everything not kept by DontDestroyOnLoad goes, the scene's objects are built and wake, then OnLevelWasLoaded.
        static void Load(int index, string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
                world.RemoveAll(g => g.destroyed);
                Application.loadedLevel = index; Application.loadedLevelName = name;
            }
            Console.WriteLine("Scene " + index + ": " + name + (additive ? " (additive)" : ""));
            Action build;
            if (scenes.TryGetValue(name, out build)) Build(build);
            if (!additive && Time.frameCount > 0)
                foreach (GameObject g in Live().Where(g => g.activeInHierarchy)) Send(g, "OnLevelWasLoaded", index);
            // As in Unity, destroys asked for during the load (a copy destroying itself in Awake) happen once it completes, before any Start.
            Reap();
        }

        internal static GameObject Prefab(string name)
        {
            GameObject g;
            Func<GameObject> make;
            if (assets.TryGetValue(name, out g) || !prefabs.TryGetValue(name, out make)) return g;
            asset++;
            try { return assets[name] = make(); } finally { asset--; }
        }

        /// <summary>Instantiate: the object with its children and components, references inside it pointing at the copy.</summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = Copy(src, null, map);
                copy.name = src.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> m in map.Where(m => m.Key is Component && !(m.Key is Transform)).ToList())
                {
                    for (Type t = m.Key.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly))
                            f.SetValue(m.Value, Remap(f.GetValue(m.Key), map));
                    if (m.Key is Behaviour) ((Behaviour)m.Value).enabled = ((Behaviour)m.Key).enabled;
                }
            }
            finally { building--; }
            if (building == 0) foreach (Transform t in copy.transform.Tree().Where(t => t.gameObject.activeInHierarchy)) Wake(t.gameObject);
            return map[original];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(s.name) { tag = s.tag, active = s.active };
            g.transform.parent = parent;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            map[s] = g; map[s.transform] = g.transform;
            foreach (Component c in s.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform t in s.transform.children) Copy(t.gameObject, g.transform, map);
            return g;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object, r;
            if (o is not null) return map.TryGetValue(o, out r) ? r : o;
            Array a = v as Array;
            if (a == null || !typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) return v;
            Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
            return n;
        }
    }
}
