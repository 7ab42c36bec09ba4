// Stand-in for UnityEngine's Time, Debug, Application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This time is advanced by each step's dt rather than read from a clock, so realtime waits
        /// follow the simulated frames; Unity reads real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// timeSinceLevelLoad and fixedTime just return time, and smoothDeltaTime returns
        /// deltaTime. In Unity the first restarts at each scene load, fixedTime marks the last
        /// fixed step and smoothDeltaTime is smoothed.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return time; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>The stand-in's own record of the last messages, for tests.</summary>
        public static readonly List<string> messages = new List<string>();
        public static bool isDebugBuild { get { return true; } }
        static void Write(string level, object message)
        {
            string line = level + ": " + message;
            messages.Add(line);
            if (messages.Count > 2000) messages.RemoveRange(0, 1000);
            Console.Error.WriteLine(line);
        }
        public static void Log(object message) { Write("Log", message); }
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }
        public static void LogException(Exception e) { Write("Exception", e); }
        public static void Assert(bool condition) { if (!condition) Write("Assert", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Assert", message); }
        /// <summary>
        /// These draw calls and Break do nothing here; Unity draws debug lines in the Scene view
        /// and pauses the editor.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 b) { }
        public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 b, Color c, float d) { }
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }

    public static class Application
    {
        /// <summary>Reachable unless a test says otherwise (the stand-in's own setting).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// The platform, editor and playing flags, the names and unityVersion are fixed here, not
        /// taken from a build.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get { return "com.game.standin"; } }
        public static string productName { get { return "Game"; } }
        public static string companyName { get { return "Company"; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static int targetFrameRate { get; set; } = 60;
        public static bool runInBackground { get; set; }
        public static string unityVersion { get { return "2019.4"; } }
        public static string dataPath { get { return Resources.Root; } }
        public static string streamingAssetsPath { get { return Path.Combine(Resources.Root, "StreamingAssets"); } }
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-standin-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>The addresses the game asked to open, kept in place of a browser.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        /// <summary>
        /// This only records and logs the address, and Quit only sets quitRequested; Unity opens
        /// the URL and exits the player.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
        public static bool quitRequested { get; private set; }
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
                }
                return values;
            }
        }
        internal static void Reload() { values = null; }
        /// <summary>
        /// Each set, DeleteKey and DeleteAll rewrites the whole JSON file at once; Unity holds
        /// changes in memory until Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && !(v is string) ? Convert.ToInt32(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && !(v is string) ? Convert.ToSingle(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
    }
}
