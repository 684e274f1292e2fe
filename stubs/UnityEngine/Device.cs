// Stand-in for the Unity engine's device and services: Time, Input, Screen, Application, SystemInfo, PlayerPrefs, Debug, Social, WWW, AndroidJavaClass/Object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD, fixedTimeD;
        internal static bool inFixed;
        static float dt = 1f / 60f, udt = 1f / 60f, scale = 1f;
        internal static void ResetClock() { timeD = unscaledTimeD = fixedTimeD = 0; frameCount = 0; scale = 1; dt = udt = 1f / 60f; fixedDeltaTime = 0.02f; inFixed = false; }
        internal static void BeginFrame(float frame) { frameCount++; udt = frame; dt = frame * scale; timeD += dt; unscaledTimeD += udt; }
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float unscaledDeltaTime => udt;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        public static int frameCount { get; private set; }
    }

    public enum KeyCode { Escape = 27, Mouse0 = 323 }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool held;
        static bool downPending, downNow;
        internal static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        internal static void ResetState() { mouse = Vector3.zero; held = downPending = downNow = false; keysPending.Clear(); keysNow.Clear(); }
        internal static void Pointer(float x01, float y01, bool hold)
        {
            mouse = new Vector3(x01 * Screen.width, y01 * Screen.height, 0);
            if (hold && !held) downPending = true;
            held = hold;
        }
        internal static void BeginFrame()
        {
            downNow = downPending; downPending = false;
            var k = keysNow; keysNow = keysPending; keysPending = k; keysPending.Clear();
        }
        internal static void EndFrame() { downNow = false; keysNow.Clear(); }
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key) || (key == KeyCode.Mouse0 && downNow);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 whatever the window size, unlike Unity's live screen size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage
    {
        Arabic, Chinese, Dutch, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian,
        Spanish, Thai, Turkish, Vietnamese, ChineseSimplified, ChineseTraditional
    }

    public static class Application
    {
        /// <summary>
        /// Always Android, and systemLanguage is always English.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "unity-stand-in-data");
        public static string productName => "Game";
        public static string identifier => "com.example.game";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only sets Engine.QuitRequested, while Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        static string id;
        internal static void ResetId() { id = null; }
        /// <summary>
        /// A random GUID stored in device_id.txt under persistentDataPath, so a new data path or a
        /// deleted file gives a new identifier.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string f = Path.Combine(Application.persistentDataPath, "device_id.txt");
                try
                {
                    if (File.Exists(f)) id = File.ReadAllText(f).Trim();
                    if (string.IsNullOrEmpty(id)) { id = Guid.NewGuid().ToString("N"); Directory.CreateDirectory(Application.persistentDataPath); File.WriteAllText(f, id); }
                }
                catch (IOException) { id = id ?? Guid.NewGuid().ToString("N"); }
                return id;
            }
        }
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
        static Store store;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        internal static void Load()
        {
            loadedFrom = Application.persistentDataPath;
            store = new Store();
            try { if (File.Exists(FilePath)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? new Store(); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable file, starting empty: " + e.Message); }
        }
        static Store S { get { if (store == null || loadedFrom != Application.persistentDataPath) Load(); return store; } }
        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
        /// <summary>
        /// Each set writes the whole store to PlayerPrefs.json at once, while Unity keeps changes
        /// in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value ?? ""; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteAll() { store = new Store(); loadedFrom = Application.persistentDataPath; Save(); }
        public static void Save()
        {
            var s = S;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class Debug
    {
        static void Out(string s) => Engine.LogOutput?.Invoke(s);
        static string Str(object o) => o == null ? "Null" : o.ToString();
        public static void Log(object message) => Out(Str(message));
        public static void LogWarning(object message) => Out("[warning] " + Str(message));
        public static void LogError(object message) => Out("[error] " + Str(message));
        public static void LogException(Exception exception) => Out("[exception] " + exception);
    }

    public static class Social
    {
        /// <summary>
        /// The local user is never authenticated, and Authenticate always reports false.
        /// </summary>
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }
        static readonly LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;
        /// <summary>
        /// No score is sent; the callback always gets false, and ShowLeaderboardUI shows nothing.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public static void ShowLeaderboardUI() { }
    }

    /// <summary>
    /// No request leaves the machine: each is recorded in Requests and completes one frame later
    /// with the error "no network" and empty text.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public static readonly List<(string url, string body)> Requests = new List<(string url, string body)>();
        readonly int frame;
        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            frame = Time.frameCount;
            Requests.Add((url, postData == null ? null : Encoding.UTF8.GetString(postData)));
        }
        public string url { get; }
        public bool isDone => Time.frameCount > frame;
        public string error => isDone ? "no network" : null;
        public string text => "";
        public override bool keepWaiting => !isDone;
        public override string ToString() => "WWW(" + url + ")";
        public void Dispose() { }
    }

    public class AndroidJavaObject
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        readonly string className;
        readonly Type type;
        /// <summary>
        /// Instead of a Java object, this resolves a .NET type of the same name, with $ read as +,
        /// and the constructor arguments are ignored.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            type = Resolve(className);
            if (type == null) Debug.Log("[android] no class " + className);
        }
        static Type Resolve(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if ((t = a.GetType(name.Replace('$', '+'))) != null) break;
            return types[name] = t;
        }
        object Invoke(string method, object[] args)
        {
            if (type == null) return null;
            args = args ?? new object[0];
            MethodInfo best = null;
            object[] a = args;
            foreach (var m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                if (m.Name == method && Fits(m.GetParameters(), args)) { best = m; break; }
            if (best == null)
                foreach (var m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    if (m.Name == method && Fits(m.GetParameters(), new object[] { args })) { best = m; a = new object[] { args }; break; }
            // A missing class or method is logged and gives null or a default value, where Unity
            // throws an AndroidJavaException.
            if (best == null) { Debug.Log("[android] no method " + className + "." + method + "/" + args.Length); return null; }
            var ps = best.GetParameters();
            for (int i = 0; i < a.Length; i++)
                if (a[i] != null && !ps[i].ParameterType.IsInstanceOfType(a[i])) a[i] = Convert.ChangeType(a[i], ps[i].ParameterType);
            try { return best.Invoke(null, a); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                var t = ps[i].ParameterType;
                if (args[i] == null ? t.IsValueType : !t.IsInstanceOfType(args[i]) && !(args[i] is IConvertible && (t.IsPrimitive || t == typeof(string)))) return false;
            }
            return true;
        }
        static T As<T>(object r)
        {
            if (r == null) return default(T);
            if (r is T t) return t;
            try { return (T)Convert.ChangeType(r, typeof(T)); } catch (Exception) { return default(T); }
        }
        /// <summary>
        /// Call, like CallStatic, reaches only public static methods of the resolved type, found by
        /// reflection.
        /// </summary>
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}
