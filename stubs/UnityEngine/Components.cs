// Stand-in for the Unity engine's plain components: rendering, text, sound and animation keep their state;
// colliders give boxes to Physics, which raycasts and reports overlaps each frame; cameras map screen pixels.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] bytes;
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// Reading material the first time makes a new default Material and keeps it. Unity instead
        /// gives a copy of the renderer's shared material.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class SpriteRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIText : Behaviour
    {
        public string text = "";
        public FontStyle fontStyle;
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public Texture texture;

        // The pixel inset placed at the object's viewport position.
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            return enabled && gameObject.activeInHierarchy &&
                new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
        }
    }

    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public string clip = "default";
        public bool isPlaying { get { return played.Count > 0; } }
        public bool Play() { return Play(clip); }
        /// <summary>
        /// Play only records the name and returns true, even for a clip that does not exist, and
        /// isPlaying then stays true for good. In Unity, Play returns false for a missing clip, and
        /// isPlaying turns false once the clip ends.
        /// </summary>
        public bool Play(string name) { played.Add(name); return true; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool mute, isPlaying;
        /// <summary>
        /// isPlaying stays true from Play until Stop, whether or not a clip is set. In Unity it
        /// turns false when the clip ends or when there is no clip.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, nearClipPlane = 0.3f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main { get { return Host.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }

        // Orthographic, looking along +z: screen pixels map through the camera's pixel rect and size.
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Rect r = new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
            return ViewportToWorldPoint(new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z));
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float aspect = rect.width * Screen.width / (rect.height * Screen.height);
            return transform.position + new Vector3((v.x * 2 - 1) * orthographicSize * aspect, (v.y * 2 - 1) * orthographicSize, v.z);
        }
        /// <summary>
        /// The ray starts at the camera's own depth, not on its near clip plane as in Unity.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual Vector3 Extents { get { return Abs(transform.lossyScale) * 0.5f; } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    // A box in world space from the object's position and scale; its rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }
        internal override Vector3 Extents { get { return Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static IEnumerable<Collider> Active() { return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled); }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

        // Nearest box hit first; a box the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            foreach (Collider c in Active())
            {
                Vector3 min = c.Center - c.Extents, max = c.Center + c.Extents;
                float near = 0, far = distance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(v) < 1e-7f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                bool inside = origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z;
                if (!miss && !inside && near < hit.distance) hit = new RaycastHit { distance = near, point = origin + d * near, collider = c };
            }
            return hit.collider != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        internal static void Reset() { touching.Clear(); }

        // Sends OnTriggerEnter/Stay/Exit when one of the pair is a trigger, else OnCollisionEnter, to both objects.
        internal static void Step()
        {
            List<Collider> all = Active().ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            // Any two overlapping colliders on different objects count here, with no Rigidbody
            // needed, and solid pairs get only OnCollisionEnter. Unity needs a Rigidbody on at
            // least one of the pair, and it also sends OnCollisionStay and OnCollisionExit.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j])) now.Add(Tuple.Create(all[i], all[j]));
            foreach (Tuple<Collider, Collider> p in now)
            {
                bool trigger = p.Item1.isTrigger || p.Item2.isTrigger, fresh = !touching.Contains(p);
                if (trigger) Both(p, fresh ? "OnTriggerEnter" : "OnTriggerStay", false);
                else if (fresh) Both(p, "OnCollisionEnter", true);
            }
            foreach (Tuple<Collider, Collider> p in touching.Where(p => !now.Contains(p)).ToList())
                if (p.Item1.isTrigger || p.Item2.isTrigger) Both(p, "OnTriggerExit", false);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Both(Tuple<Collider, Collider> p, string message, bool collision)
        {
            Host.Send(p.Item1.gameObject, message, collision ? new Collision { collider = p.Item2 } : (object)p.Item2);
            Host.Send(p.Item2.gameObject, message, collision ? new Collision { collider = p.Item1 } : (object)p.Item1);
        }
    }
}
