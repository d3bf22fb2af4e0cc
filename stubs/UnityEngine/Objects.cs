// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with messages found by name, invokes and coroutines run by Host's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity instead keeps the world position when parent is set and recomputes the local values to
    /// match.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t) { if (o) Host.Destroy(o, t); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g) g.transform.root.gameObject.keep = true;
        }
        public static Object FindObjectOfType(Type t)
        {
            return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => t.IsInstanceOfType(c));
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object Instantiate(Object original) { return Host.Clone(original); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, active = true, inWorld;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Register(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            List<GameObject> wasActive = tree.Where(g => g.activeInHierarchy).ToList();
            active = value;
            foreach (GameObject g in tree) if (g.activeInHierarchy != wasActive.Contains(g)) Host.ActivationChanged(g, g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Host.Serialized(c);
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy) Host.Awake((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool got = false;
            // As in Unity, an inactive object receives no message.
            if (activeInHierarchy) foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) got |= b.Call(method, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Only whole names are compared here, whereas Unity's GameObject.Find also reads a
            // name containing '/' as a path through the hierarchy.
            return Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return gameObject.camera; } }
        public Collider collider { get { return gameObject.collider; } }
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Set as a plain link: the local values are kept as they are.
        public Transform parent
        {
            get { return parentT; }
            // Unity instead keeps the world position when parent is set and recomputes the local
            // values to match.
            set { if (parentT != null) parentT.children.Remove(this); parentT = value; if (value != null) value.children.Add(this); }
        }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree())); }

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : Vector3.Scale(Inverse(parentT.rotation) * (value - parentT.position), Reciprocal(parentT.lossyScale)); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>
        /// Steps along localRotation inside the parent's space, so a rotated or scaled parent
        /// changes the world step; Unity's Translate moves the world position along the object's
        /// own world axes.
        /// </summary>
        public void Translate(float x, float y, float z) { localPosition += localRotation * new Vector3(x, y, z); }
        public void Translate(Vector3 v) { Translate(v.x, v.y, v.z); }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z); }

        static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        static Vector3 Reciprocal(Vector3 s) { return new Vector3(1 / s.x, 1 / s.y, 1 / s.z); }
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
                MonoBehaviour m = this as MonoBehaviour;
                if (m != null && m.awake && gameObject.activeInHierarchy) m.Call(value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Finds a message by name at any visibility, with or without its one parameter; an IEnumerator runs as a coroutine.
        internal bool Call(string method, object value)
        {
            MethodInfo m;
            string key = GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
            try
            {
                object r = m.Invoke(this, args);
                if (r is IEnumerator) StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        public void Invoke(string method, float time) { Host.AddInvoke(this, method, time, -1); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Host.AddInvoke(this, method, time, repeatRate); }
        public void CancelInvoke() { Host.CancelInvokes(this, null); }
        public void CancelInvoke(string method) { Host.CancelInvokes(this, method); }

        public Coroutine StartCoroutine(string method)
        {
            // A name with no matching parameterless method throws here, where Unity logs an error
            // that the coroutine couldn't be started.
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this)) c.done = true; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;

        internal bool Ready()
        {
            // A yielded WWW blocks the frame here until the response arrives, whereas Unity keeps
            // running frames and resumes the coroutine once the download is done.
            if (wait is WWW) return ((WWW)wait).Finish();
            if (wait is Coroutine) return ((Coroutine)wait).done;
            return wait is WaitForSeconds ? Time.timeAsDouble >= resumeAt - 1e-6 : Time.frameCount >= resumeFrame;
        }

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { done = true; return; }
            wait = routine.Current;
            WaitForSeconds w = wait as WaitForSeconds;
            if (w != null) resumeAt = Time.timeAsDouble + w.seconds;
            resumeFrame = Time.frameCount + 1;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
