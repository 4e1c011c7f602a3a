// The host's calls: what the Unity editor and player do around the game's scripts. These are not
// Unity's members; tests and the example use them to reset the world, run frames, register the
// prefabs and scenes that the engine's data would hold, click, and move the mouse.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly Dictionary<object, Action> scenes = new Dictionary<object, Action>();

        /// <summary>Everything the game logged since the last reset.</summary>
        public static List<string> Logs { get; } = new List<string>();

        /// <summary>Also print each log line to standard output.</summary>
        public static bool Echo { get; set; }

        /// <summary>The name or index of the last scene built.</summary>
        public static object LoadedScene { get; private set; }

        internal static void Write(string line)
        {
            Logs.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        /// <summary>A fresh world whose persistent data lives in dataFolder.</summary>
        public static void Reset(string dataFolder)
        {
            World.Clear();
            Resources.assets.Clear();
            scenes.Clear();
            Logs.Clear();
            LoadedScene = null;
            Directory.CreateDirectory(dataFolder);
            Application.persistentDataPath = dataFolder;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Advertisements.Advertisement.Reset();
            PlayerPrefs.Unload();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.mousePosition = Vector3.zero;
            Input.held = Input.down = Input.up = false;
            Random.rng = new System.Random(1);
        }

        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
        public static void SetLanguage(SystemLanguage language) { Application.systemLanguage = language; }
        public static void SetReachability(NetworkReachability reachability) { Application.internetReachability = reachability; }

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt = 0.02f) { World.Frame(dt); }

        /// <summary>Frames of dt seconds until the given seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++) World.Frame(dt);
        }

        /// <summary>A prefab: an object outside the scene, as the engine's data holds it; nothing runs on it.</summary>
        public static GameObject NewPrefab(string name) { return new GameObject(name, true); }

        /// <summary>What Resources.Load(path) finds from now on.</summary>
        public static void RegisterAsset(string path, Object asset) { Resources.assets[path] = asset; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        internal static void BuildScene(object scene)
        {
            LoadedScene = scene;
            Debug.Log("Scene loaded: " + scene);
            if (scenes.TryGetValue(scene, out var build)) build();
        }

        /// <summary>A player's click: the object must be active, hit by raycasts and carry an interactable Button.</summary>
        public static bool Click(GameObject target)
        {
            var button = target ? target.GetComponent<Button>() : null;
            var graphic = target ? target.GetComponent<Graphic>() : null;
            if (button == null || !target.activeInHierarchy || !button.enabled || !button.interactable || (graphic != null && !graphic.raycastTarget))
            {
                Debug.Log("Click ignored: " + (target ? target.name : "null"));
                return false;
            }
            try { button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        public static void MouseDown(Vector3 position) { Input.mousePosition = position; Input.held = Input.down = true; }
        public static void MouseMove(Vector3 position) { Input.mousePosition = position; }
        public static void MouseUp(Vector3 position) { Input.mousePosition = position; Input.held = false; Input.up = true; }
    }
}
