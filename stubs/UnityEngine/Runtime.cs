// Stand-in for the Unity engine's runtime services: time, input, application and scenes, screen and device,
// PlayerPrefs in a file, Resources, Debug, and WWW doing real HTTP with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        internal static double timeAsDouble { get { return now; } }
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Escape = 27 }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool multiTouchEnabled;
        public static Vector3 mousePosition;
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return current.ToArray(); } }
        public static Touch GetTouch(int i) { return current[i]; }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static float GetAxisRaw(string name) { return Math.Sign(GetAxis(name)); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static List<string> scenes;
        public static int targetFrameRate;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static NetworkReachability internetReachability { get; internal set; }

        // The build order, kept in ProjectSettings/EditorBuildSettings.asset (copied beside the assembly).
        internal static List<string> Scenes()
        {
            return scenes ?? (scenes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "EditorBuildSettings.asset"))
                .Select(l => l.Trim()).Where(l => l.StartsWith("path:")).Select(l => Path.GetFileNameWithoutExtension(l.Substring(5).Trim())).ToList());
        }

        public static void LoadLevel(string name) { Host.RequestLoad(Scenes().IndexOf(name), name, false); }
        public static void LoadLevel(int index) { Host.RequestLoad(index, index >= 0 && index < Scenes().Count ? Scenes()[index] : null, false); }
        public static void LoadLevelAdditive(string name) { Host.RequestLoad(Scenes().IndexOf(name), name, true); }

        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            if (Host.HasQuit) return;
            Host.HasQuit = true;
            foreach (GameObject g in Host.Live().ToList()) Host.Send(g, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static float dpi { get; internal set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get; internal set; }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit;
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.Prefab(path); }
        /// <summary>
        /// Does nothing in this stub, while Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Keys live in memory and in the file at Host.PrefsPath, which Save writes and a new start reads.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> keys = new Dictionary<string, object>();

        static T Get<T>(string key, T def) { object v; return keys.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int def) { return Get(key, def); }
        public static float GetFloat(string key, float def) { return Get(key, def); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string def) { return Get(key, def); }
        public static void SetInt(string key, int v) { keys[key] = v; }
        public static void SetFloat(string key, float v) { keys[key] = v; }
        public static void SetString(string key, string v) { keys[key] = v; }
        public static bool HasKey(string key) { return keys.ContainsKey(key); }

        public static void Save()
        {
            File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(keys.ToDictionary(k => k.Key, k => (k.Value is int ? "i" : k.Value is float ? "f" : "s") + k.Value)));
        }

        internal static void Load()
        {
            keys.Clear();
            if (!File.Exists(Host.PrefsPath)) return;
            foreach (KeyValuePair<string, string> k in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.PrefsPath)))
            {
                string v = k.Value.Substring(1);
                keys[k.Key] = k.Value[0] == 'i' ? int.Parse(v) : k.Value[0] == 'f' ? float.Parse(v) : (object)v;
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints only when Host.Verbose is set, whereas Unity's Debug.Log always writes to the
        /// log.
        /// </summary>
        public static void Log(object message) { if (Host.Verbose) Console.WriteLine(message); }
        public static void LogError(object message) { Host.Errors.Add(message.ToString()); Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { LogError(e); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    // A real HTTP request (GET, or POST with its bytes); error is null on success.
    public class WWW
    {
        static HttpClient client;
        readonly Task<HttpResponseMessage> request;
        byte[] body;
        string failure;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) { failure = "Network unreachable"; return; }
            if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            request = postData == null ? client.GetAsync(url) : client.PostAsync(url, new ByteArrayContent(postData));
        }

        internal bool Finish()
        {
            if (request == null || body != null || failure != null) return true;
            try
            {
                HttpResponseMessage r = request.GetAwaiter().GetResult();
                body = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { failure = e.Message; }
            return true;
        }

        public bool isDone { get { return request == null || request.IsCompleted; } }
        /// <summary>
        /// Reading error or bytes blocks until the response arrives, while Unity's WWW never waits
        /// on these properties.
        /// </summary>
        public string error { get { Finish(); return failure; } }
        public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D { bytes = bytes }; } }
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}
