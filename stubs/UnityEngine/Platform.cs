// Stand-in for Unity's PlayerPrefs, Resources, Application, SceneManager, WWW, Input and Camera
// (the Unity engine is not here). PlayerPrefs is kept in a file under persistentDataPath; Resources
// finds what the host registered, else a file under the build's Resources/ folder; WWW makes a real
// HTTP GET, to this machine only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>
    /// isDone reads true at once, though the world builds the scene later; Unity's turns true only
    /// when loading ends.
    /// </summary>
    public class AsyncOperation { public bool isDone { get { return true; } } }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static SystemLanguage systemLanguage { get; internal set; }
        public static NetworkReachability internetReachability { get; internal set; }
        public static int targetFrameRate { get; set; }
        public static string persistentDataPath { get; internal set; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            World.pendingScene = name;
            return new AsyncOperation();
        }

        /// <summary>
        /// Only logs the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    /// <summary>
    /// Each Set and Delete rewrites the file at once; Unity writes on quit or on PlayerPrefs.Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(File_))
                    foreach (var line in File.ReadAllLines(File_))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length == 2) values[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
                    }
                return values;
            }
        }

        internal static void Unload() { values = null; }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(File_, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        /// <summary>
        /// Values are kept as untyped strings, so SetString("k", "5") then GetInt("k") gives 5
        /// here, where Unity gives the default because the stored type differs.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var registered)) return registered;
            var file = Path.Combine(Folder, path);
            Object loaded = null;
            // Only .txt and .png files are found, and a .png becomes an empty Sprite with no image
            // data.
            if (File.Exists(file + ".txt")) loaded = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (File.Exists(file + ".png")) loaded = new Sprite();
            if (loaded != null)
            {
                loaded.name = Path.GetFileName(path);
                assets[path] = loaded;
            }
            return loaded;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Folder, path);
            var names = new SortedSet<string>(StringComparer.Ordinal);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir)) names.Add(path + "/" + Path.GetFileNameWithoutExtension(f));
            foreach (var key in assets.Keys) if (key.StartsWith(path + "/")) names.Add(key);
            return names.Select(n => Load(n) as T).Where(o => o != null).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public sealed class WWW : IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) { error = "Malformed URL"; return; }
            if (!(uri.IsLoopback || (IPAddress.TryParse(uri.Host, out var ip) && IPAddress.IsLoopback(ip))))
            {
                error = "Cannot resolve destination host";
                return;
            }
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                using (var response = client.GetAsync(uri).GetAwaiter().GetResult())
                {
                    text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        public string url { get; private set; }
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public void Dispose() { }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool held, down, up;
        /// <summary>
        /// Only the left button (0) is tracked; other buttons always read false.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        internal static void EndFrame() { down = up = false; }
    }

    public class Camera : Behaviour
    {
        private static Camera main_;
        public static Camera main { get { return main_ ?? (main_ = new Camera()); } }
        /// <summary>
        /// Returns the point unchanged, so screen and world coordinates are the same here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(int sceneBuildIndex) { World.pendingScene = sceneBuildIndex; }
            public static void LoadScene(string sceneName) { World.pendingScene = sceneName; }
        }
    }
}
