// Stand-in for the Unity engine (Application): the engine can't be had here; paths live under the host's data folder, scenes are built by the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool s_isLoadingLevel;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static void RegisterLogCallback(LogCallback handler) { s_legacyCallback = handler; }
        static LogCallback s_legacyCallback;
        internal static void ClearLogCallbacks() { logMessageReceived = null; s_legacyCallback = null; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback a = logMessageReceived, b = s_legacyCallback;
            if (a != null) a(condition, stackTrace, type);
            if (b != null) b(condition, stackTrace, type);
        }

        static string Sub(string name) { return Path.Combine(EngineHost.DataFolder, name); }

        public static string persistentDataPath { get { return Sub("persistent"); } }
        public static string temporaryCachePath { get { return Sub("cache"); } }
        public static string dataPath { get { return Sub("data"); } }
        public static string streamingAssetsPath { get { return Sub("streaming"); } }

        /// <summary>
        /// Always Android here, whatever the host runs on; in Unity this is the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isConsolePlatform { get { return false; } }
        public static string version { get; set; } = "1.0.0";
        public static string srcValue { get { return ""; } }
        public static string absoluteURL { get { return ""; } }
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string bundleIdentifier { get; set; } = "com.example.game";
        public static string identifier { get { return bundleIdentifier; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Unity reports the device's actual connection; here it is only whatever was last set,
        /// with a fixed default.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;

        public static void Quit() { Engine.s_quit = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// This stub only logs the address. Unity opens it in the system's browser or URL handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        // --- scenes -----------------------------------------------------------------------
        public static string loadedLevelName { get { return Engine.s_sceneName; } }
        public static int loadedLevel { get { return Engine.s_sceneIndex; } }
        public static int levelCount { get { return Math.Max(1, Engine.SceneCount); } }
        public static bool isLoadingLevel { get { return s_isLoadingLevel; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false, null); }
        public static void LoadLevel(int index) { LoadLevel(IndexName(index)); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true, null); }
        public static void LoadLevelAdditive(int index) { LoadLevelAdditive(IndexName(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(IndexName(index)); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoadAsync(name, true); }
        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return LoadLevelAdditiveAsync(IndexName(index)); }

        static string IndexName(int index)
        {
            string n = Engine.SceneNameAt(index);
            if (n == null) throw new ArgumentException("Scene index " + index + " is not known to the host");
            return n;
        }
    }
}
