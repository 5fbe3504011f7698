// Stand-in for the Unity 4 engine: Time, Debug (to the console), Application (no scenes are written, so loading
// a level loads nothing), PlayerPrefs (kept in a file) and Resources (the shipped data of an asset, or a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class Time
    {
        static float s_MaximumDeltaTime = 0.3333333f;
        static bool s_InFixedStep;
        static float s_DeltaTime, s_LevelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        static float s_FixedDeltaTime = 0.02f;
        /// <summary>Kept at 0.0001 or more, as the engine keeps it: a step too small to move fixedTime would
        /// never catch up with time.</summary>
        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = Mathf.Max(value, 0.0001f); } }
        public static float maximumDeltaTime { get { return s_MaximumDeltaTime; } set { s_MaximumDeltaTime = value; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }

        internal static void BeginFrame(float realDeltaTime)
        {
            frameCount++;
            realtimeSinceStartup += realDeltaTime;
            float dt = Mathf.Min(realDeltaTime, s_MaximumDeltaTime);
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            s_DeltaTime = dt * timeScale;
            time += s_DeltaTime;
        }

        internal static void BeginFixedStep()
        {
            fixedTime += fixedDeltaTime;
            s_InFixedStep = true;
        }

        internal static void EndFixedStep() { s_InFixedStep = false; }

        internal static void LevelLoaded() { s_LevelLoadTime = time; }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public sealed class Debug
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is true only in the editor or in a
        /// development build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }


        public static void Log(object message) { Write(LogType.Log, message, null); }

        /// <summary>
        /// The context object is dropped here, unlike Unity, which uses it to tie the console entry
        /// to that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message, null); }

        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }

        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, null); }

        public static void LogError(object message) { Write(LogType.Error, message, null); }

        public static void LogError(object message, Object context) { Write(LogType.Error, message, null); }

        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }

        public static void DrawRay(Vector3 start, Vector3 dir) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

        public static void Break() { }


        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.Out.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text + (stackTrace == null ? "" : "\n" + stackTrace));
            Application.RaiseLog(text, stackTrace ?? "", type);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation() { }

        public bool isDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1 here, switching when the load is marked done, unlike Unity, whose progress
        /// also passes through values in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static readonly List<LogCallback> s_LogCallbacks = new List<LogCallback>();
        static readonly List<AsyncOperation> s_LevelOperations = new List<AsyncOperation>();

        public static RuntimePlatform platform { get { return RuntimePlatform.WP8Player; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isLoadingLevel { get { return PlayerLoop.LevelPending; } }
        public static string unityVersion { get { return "4.6.0f3"; } }
        public static string version { get { return "1.0"; } }
        public static string productName { get { return "Game"; } }
        public static string companyName { get { return ""; } }
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";
        /// <summary>
        /// Fixed at one level in this stub, unlike Unity, which counts the scenes in the build.
        /// </summary>
        public static int levelCount { get { return 1; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; }

        /// <summary>On the phone, the app's local folder (the phone stand-in's).</summary>
        public static string persistentDataPath { get { return Windows.Storage.ApplicationData.Current.LocalFolder.Path; } }

        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static void Quit() { PlayerLoop.QuitRequested = true; }


        /// <summary>Nothing is rendered, so there is no picture to save.</summary>
        public static void CaptureScreenshot(string filename) { Console.Out.WriteLine("Application.CaptureScreenshot: nothing is rendered, no " + filename); }

        /// <summary>
        /// Prints the address instead of opening it, unlike Unity, which hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("Application.OpenURL: " + url); }

        public static void RegisterLogCallback(LogCallback handler)
        {
            lock (s_LogCallbacks)
            {
                s_LogCallbacks.Clear();
                if (handler != null) s_LogCallbacks.Add(handler);
            }
        }


        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback[] handlers;
            lock (s_LogCallbacks) handlers = s_LogCallbacks.ToArray();
            foreach (LogCallback handler in handlers) handler(condition, stackTrace, type);
        }

        public static void LoadLevel(int index) { PlayerLoop.LoadLevel("", index); }

        /// <summary>
        /// The current loadedLevel is passed along as the index, unlike Unity, where loading by
        /// name sets loadedLevel to that scene's build index.
        /// </summary>
        public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name, loadedLevel); }

        /// <summary>
        /// Additive loads do nothing here, and their async forms come back already done, unlike
        /// Unity, which adds the level's objects to the open scene.
        /// </summary>
        public static void LoadLevelAdditive(int index) { }

        public static void LoadLevelAdditive(string name) { }

        public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return LevelOperation(); }

        public static AsyncOperation LoadLevelAsync(string levelName) { LoadLevel(levelName); return LevelOperation(); }

        public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Done(); }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Done(); }

        static AsyncOperation LevelOperation()
        {
            AsyncOperation op = new AsyncOperation();
            lock (s_LevelOperations) s_LevelOperations.Add(op);
            return op;
        }

        internal static AsyncOperation Done() { return new AsyncOperation { isDone = true }; }

        internal static void SetLoadedLevel(string name, int index)
        {
            loadedLevelName = name;
            loadedLevel = index;
            lock (s_LevelOperations)
            {
                foreach (AsyncOperation op in s_LevelOperations) op.isDone = true;
                s_LevelOperations.Clear();
            }
        }


    }

    public sealed class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return s_Values;
            }
        }

        static void Set(string key, object value)
        {
            lock (typeof(PlayerPrefs))
            {
                Values[key] = JsonSerializer.SerializeToElement(value);
                // Every change is written to the file at once, unlike Unity, which keeps changes
                // in memory until Save is called or the application quits.
                Save();
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            lock (typeof(PlayerPrefs))
            {
                JsonElement e;
                return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
            }
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static float GetFloat(string key, float defaultValue)
        {
            lock (typeof(PlayerPrefs))
            {
                JsonElement e;
                return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
            }
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            lock (typeof(PlayerPrefs))
            {
                JsonElement e;
                return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
            }
        }

        public static bool HasKey(string key) { lock (typeof(PlayerPrefs)) return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            lock (typeof(PlayerPrefs)) { Values.Remove(key); Save(); }
        }

        public static void DeleteAll()
        {
            lock (typeof(PlayerPrefs)) { Values.Clear(); Save(); }
        }

        public static void Save()
        {
            lock (typeof(PlayerPrefs)) File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>Each path gives one asset of the asked type, the same one each time. A component type gives an
        /// inactive object holding that component; Object or GameObject give an inactive empty object. Fields of
        /// [Serializable] classes hold blank instances, as a loaded asset's do. Where the game ships a data file
        /// for the path (AssetData), it fills the asset's fields and may name its class; else the asset is a
        /// blank placeholder. A scriptable object wakes once its data is in.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            lock (s_Loaded)
            {
                Object found;
                if (s_Loaded.TryGetValue(key, out found) && found) return found;
                // One asset per path: a load by a base type finds the asset a typed load of that path gave.
                foreach (KeyValuePair<string, Object> loaded in s_Loaded)
                    if (loaded.Key.StartsWith(path + "|", StringComparison.Ordinal) && loaded.Value && systemTypeInstance.IsInstanceOfType(loaded.Value)) return loaded.Value;
                string name = Path.GetFileName(path);
                JObject data = AssetData.Read(path);
                systemTypeInstance = AssetData.ClassOf(data, systemTypeInstance);
                if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
                    found = new GameObject(name, false);
                else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    if (systemTypeInstance.IsAbstract) return null;
                    GameObject go = new GameObject(name, false);
                    found = systemTypeInstance == typeof(Transform) ? go.transform : go.AddComponent(systemTypeInstance);
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
                {
                    if (systemTypeInstance.IsAbstract) return null;
                    found = (Object)Cloner.CreateInstance(systemTypeInstance);
                }
                else
                {
                    if (systemTypeInstance.IsAbstract) return null;
                    found = (Object)Cloner.CreateInstance(systemTypeInstance);
                }
                Cloner.FillSerializable(found);
                found.name = name;
                s_Loaded[key] = found;
                if (data != null)
                    AssetData.Fill(found, data);
                if (found is ScriptableObject)
                    PlayerLoop.ScriptableObjectCreated((ScriptableObject)found);
                return found;
            }
        }

        /// <summary>
        /// Always empty in this stub, unlike Unity, which returns the assets found under the folder
        /// at that path.
        /// </summary>
        public static Object[] LoadAll(string path) { return new Object[0]; }

        public static Object[] LoadAll(string path, Type systemTypeInstance) { return (Object[])Array.CreateInstance(systemTypeInstance, 0); }

        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

        /// <summary>
        /// Gives only what Object.FindObjectsOfType gives, unlike Unity, whose version also finds
        /// inactive objects and loaded assets.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjectsOfType(type); }


        /// <summary>
        /// Unloads nothing and returns an operation that is already done, unlike Unity, which frees
        /// assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return Application.Done(); }
    }
}
