// Stand-in for Unity's static services: Time, Debug (to standard output), Application
// (Android platform, persistentDataPath from the setting UNITY_PERSISTENT_DATA_PATH),
// PlayerPrefs (a dictionary saved to a file under persistentDataPath), Resources (blank
// placeholder prefabs and sprites: no assets are shipped) and SceneManager (the host's scene list).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        // The clocks are summed in double and handed out as float, as Unity does: a float sum of
        // small steps falls seconds behind over hours.
        private static double clock, unscaledClock;
        public static float time => (float)clock;
        public static float deltaTime { get; private set; }
        public static float unscaledTime => (float)unscaledClock;
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Unity smooths this over recent frames; here it is just this frame's deltaTime.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            unscaledClock += step;
            deltaTime = step * timeScale;
            clock += deltaTime;
        }

        internal static void ResetClock()
        {
            clock = unscaledClock = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message?.ToString(), "");

        public static void Log(object message, Object context) => Log(message);

        public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString(), "");

        public static void LogWarning(object message, Object context) => LogWarning(message);

        public static void LogError(object message) => Write(LogType.Error, message?.ToString(), "");

        public static void LogError(object message, Object context) => LogError(message);

        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
        {
            Engine.Exceptions.Add(exception);
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        private static void Write(LogType type, string message, string stackTrace)
        {
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Out.WriteLine(prefix + message + (type == LogType.Exception ? "\n" + stackTrace : ""));
            Console.Out.Flush();
            Application.RaiseLog(message, stackTrace, type);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { English = 10, Polish = 30, Unknown = 42 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The game ships for Android, so the player reports Android.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        /// <summary>
        /// These are fixed answers, whereas Unity takes version and identifier from the player
        /// settings and systemLanguage from the device.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.example.carfactory";
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Where saves go: the setting UNITY_PERSISTENT_DATA_PATH, else a folder in the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarFactory");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string dataPath => AppContext.BaseDirectory;

        /// <summary>URLs the game opens are logged, not opened.</summary>
        public static void OpenURL(string url) => Debug.Log("[Application.OpenURL] " + url);

        public static void Quit()
        {
            Debug.Log("[Application.Quit]");
            Engine.QuitRequested = true;
        }

        internal static void RaiseLog(string message, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(message, stackTrace, type);
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Reload();
                return values;
            }
        }

        /// <summary>Reads the saved file again (at start, or when the persistent path changes).</summary>
        public static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            var saved = JsonConvert.DeserializeObject<Dictionary<string, KeyValuePair<string, string>>>(File.ReadAllText(FilePath));
            foreach (var entry in saved)
            {
                string kind = entry.Value.Key, text = entry.Value.Value;
                values[entry.Key] = kind == "i" ? int.Parse(text) : kind == "f"
                    ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
            }
        }

        public static void Save()
        {
            var saved = Values.ToDictionary(e => e.Key, e => new KeyValuePair<string, string>(
                e.Value is int ? "i" : e.Value is float ? "f" : "s",
                Convert.ToString(e.Value, System.Globalization.CultureInfo.InvariantCulture)));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(saved));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void DeleteAll() => Values.Clear();

        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key) => GetFloat(key, 0f);

        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
    }

    /// <summary>
    /// No assets are shipped: Load gives a blank placeholder prefab (or object) named by its path,
    /// LoadAll a row of blank ones.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private const int PlaceholderRowLength = 64;

        public static Object Load(string path) => Load(path, typeof(GameObject));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            // Every path gives a placeholder, unlike Unity, which returns null for a path that
            // holds no asset.
            if (!cache.TryGetValue(key, out Object asset) || Object.IsNull(asset))
                cache[key] = asset = Placeholder(path, type);
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string key = "all " + typeof(T).FullName + ":" + path;
            if (!cache.TryGetValue(key, out Object row))
            {
                // There are always 64 placeholders, where Unity returns an empty array for a
                // folder without assets.
                var items = new T[PlaceholderRowLength];
                for (int i = 0; i < items.Length; i++) items[i] = (T)Placeholder(path + "_" + i, typeof(T));
                cache[key] = row = new PlaceholderRow(items);
            }
            return (T[])((PlaceholderRow)row).items;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is complete at once and frees nothing, while in Unity it runs over
            // later frames.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void ClearCache() => cache.Clear();

        private static Object Placeholder(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || type == typeof(Object))
                return new GameObject(name, asset: true) { isPlaceholder = true };
            if (typeof(Component).IsAssignableFrom(type))
                return new GameObject(name, asset: true) { isPlaceholder = true }.GetComponent(type);
            var obj = (Object)Activator.CreateInstance(type, nonPublic: true);
            obj.name = name;
            return obj;
        }

        private sealed class PlaceholderRow : Object
        {
            internal readonly Array items;

            internal PlaceholderRow(Array items) { this.items = items; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public bool isLoaded => buildIndex >= 0;

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public GameObject[] GetRootGameObjects() => Engine.RootObjects().ToArray();
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => Engine.activeScene;

        /// <summary>As in Unity, the load happens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Engine.SceneIndex(sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return Engine.pendingOperation = new AsyncOperation();
        }

        /// <summary>
        /// The mode is always Single, as no load here is additive; Unity passes the mode that was
        /// used.
        /// </summary>
        internal static void RaiseSceneLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}
