// Stand-in for the game engine (UnityEngine): time, input, the log, the application and the screen.
// Time and input are driven by Host (the host's frames, keys and touches).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float unscaledDelta;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get { return unscaledDelta * timeScale; } }
        /// <summary>
        /// Unlike Unity, where this follows the real clock, it grows only by the step the host
        /// hands to Advance, so it stands still between frames and ignores timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        internal static void Advance(float dt) { unscaledDelta = dt; time += dt * timeScale; realtimeSinceStartup += dt; }
        internal static void Reset() { unscaledDelta = 0; time = 0; realtimeSinceStartup = 0; timeScale = 1f; }
    }

    public enum KeyCode { None, Escape, Home, Menu, W, S }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly List<Touch> queued = new List<Touch>();
        static Touch[] current = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static Touch[] touches { get { return current; } }
        public static int touchCount { get { return current.Length; } }

        internal static void Press(KeyCode key) { pressed.Add(key); }
        /// <summary>
        /// fingerId is never set, so every touch has finger 0, while Unity gives each finger that
        /// is down its own id.
        /// </summary>
        internal static void AddTouch(Vector2 p, TouchPhase phase) { queued.Add(new Touch { position = p, phase = phase }); }
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            current = queued.ToArray();
            queued.Clear();
        }
        internal static void EndFrame() { }
        internal static void Clear() { pressed.Clear(); down.Clear(); queued.Clear(); current = new Touch[0]; }
    }

    public static class Debug
    {
        /// <summary>What the game logged, newest last (the host's, for the example and the tests).</summary>
        public static readonly List<string> Logged = new List<string>();
        public static bool Echo = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write(message); }
        public static void LogError(object message) { Write("ERROR " + message); }
        /// <summary>
        /// Empty body: nothing is drawn, where Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color color) { }
        static void Write(object m)
        {
            string s = m == null ? "Null" : m.ToString();
            lock (Logged) { Logged.Add(s); if (Logged.Count > 2000) Logged.RemoveAt(0); }
            if (Echo) Console.WriteLine(s);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        /// <summary>PlayerPrefs and the game's files live here; a setting (GAME_DATA_PATH) names it.</summary>
        public static string persistentDataPath
        {
            get
            {
                string set = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                string dir = string.IsNullOrEmpty(set) ? Path.Combine(Path.GetTempPath(), "puzzle-game-data") : set;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string loadedLevelName { get { return Host.loadedScene; } }
        public static void LoadLevel(string name) { Host.LoadSceneAsync(name).loadProgress = 0.9f; }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadSceneAsync(name); }

        /// <summary>The URLs the game opened and whether it quit (the host's, for the tests).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool HasQuit;
        /// <summary>
        /// OpenURL only records the address and Quit only sets HasQuit; Unity opens the address in
        /// the system's handler and ends the player.
        /// </summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); }
        public static void Quit() { HasQuit = true; }
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed 2048, where Unity reports the machine's real memory in megabytes.
        /// </summary>
        public static int systemMemorySize { get { return 2048; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }
}
