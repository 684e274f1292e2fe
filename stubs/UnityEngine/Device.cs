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
        internal static double timeD, unscaledTimeD, fixedTimeD, levelLoadTime;
        internal static bool inFixed;
        static float dt = 1f / 60f, udt = 1f / 60f, scale = 1f;
        internal static void ResetClock() { timeD = unscaledTimeD = fixedTimeD = levelLoadTime = 0; frameCount = 0; scale = 1; dt = udt = 1f / 60f; fixedDeltaTime = 0.02f; inFixed = false; }
        internal static void BeginFrame(float frame) { frameCount++; udt = frame; dt = frame * scale; timeD += dt; unscaledTimeD += udt; }
        public static float time => inFixed ? (float)fixedTimeD : (float)timeD;
        public static float unscaledTime => (float)unscaledTimeD;
        public static float realtimeSinceStartup => (float)unscaledTimeD;
        public static float timeSinceLevelLoad => (float)(timeD - levelLoadTime);
        public static float fixedTime => (float)fixedTimeD;
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float unscaledDeltaTime => udt;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        public static int frameCount { get; private set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public int fingerId; public Vector2 position, deltaPosition; public TouchPhase phase; public int tapCount; }

    public static class Input
    {
        internal static Vector3 mouse, pressPosition;
        internal static bool held;
        static bool downPending, upPending, downNow, upNow;
        internal static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        internal static void ResetState() { mouse = pressPosition = Vector3.zero; held = downPending = upPending = downNow = upNow = false; keysPending.Clear(); keysNow.Clear(); }
        internal static void Pointer(float x01, float y01, bool hold, bool up)
        {
            mouse = new Vector3(x01 * Screen.width, y01 * Screen.height, 0);
            if (hold && !held) { downPending = true; pressPosition = mouse; }
            if (up && held) upPending = true;
            held = hold;
        }
        internal static void BeginFrame()
        {
            downNow = downPending; upNow = upPending; downPending = upPending = false;
            var k = keysNow; keysNow = keysPending; keysPending = k; keysPending.Clear();
        }
        internal static void EndFrame() { downNow = upNow = false; keysNow.Clear(); }
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && downNow;
        public static bool GetMouseButtonUp(int button) => button == 0 && upNow;
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key) || (key == KeyCode.Mouse0 && downNow);
        public static bool GetKey(KeyCode key) => keysNow.Contains(key) || (key == KeyCode.Mouse0 && held);
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && upNow;
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
        public static bool anyKey => held || keysNow.Count > 0;
        public static bool anyKeyDown => downNow || keysNow.Count > 0;
        public static float GetAxis(string axisName) => 0;
        public static float GetAxisRaw(string axisName) => 0;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
        public static bool multiTouchEnabled { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
        public static float dpi => 320;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hugarian = 18
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "unity-stand-in-data");
        public static string temporaryCachePath => Path.Combine(persistentDataPath, "cache");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string productName => "Game";
        public static string companyName => "Studio";
        public static string identifier => "com.example.game";
        public static string bundleIdentifier => identifier;
        public static string version => "1.0";
        public static string unityVersion => "2018.4.0f1";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static bool isMobilePlatform => true;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.LogOutput?.Invoke("[url] " + url); }
    }

    public static class SystemInfo
    {
        static string id;
        internal static void ResetId() { id = null; }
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
        public static string deviceModel => "Stand-in Device";
        public static string deviceName => "stand-in";
        public static string operatingSystem => "Android OS 9 / API-28";
        public static int systemMemorySize => 4096;
        public static string graphicsDeviceName => "none";
        public static string processorType => "stand-in";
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
        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value ?? ""; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); loadedFrom = Application.persistentDataPath; Save(); }
        public static void Save()
        {
            var s = S;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Out(string s) => Engine.LogOutput?.Invoke(s);
        static string Str(object o) => o == null ? "Null" : o.ToString();
        public static bool isDebugBuild => true;
        public static void Log(object message) => Out(Str(message));
        public static void Log(object message, Object context) => Out(Str(message));
        public static void LogFormat(string format, params object[] args) => Out(string.Format(format, args));
        public static void LogWarning(object message) => Out("[warning] " + Str(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Out("[error] " + Str(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Out("[exception] " + exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
        public static void Break() { }
    }

    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated => false;
            public string userName => "";
            public string id => "0";
            public bool underage => false;
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
            public void Authenticate(Action<bool, string> callback) => callback?.Invoke(false, "not signed in");
        }
        static readonly LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;
        public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
        public static void ShowLeaderboardUI() { }
        public static void ShowAchievementsUI() { }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) => AddField(fieldName, Convert.ToBase64String(contents ?? new byte[0]));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        public static readonly List<(string url, string body)> Requests = new List<(string url, string body)>();
        readonly int frame;
        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            frame = Time.frameCount;
            Requests.Add((url, postData == null ? null : Encoding.UTF8.GetString(postData)));
        }
        public string url { get; }
        public bool isDone => Time.frameCount > frame;
        public float progress => isDone ? 1 : 0;
        public string error => isDone ? "no network" : null;
        public string text => "";
        public byte[] bytes => new byte[0];
        public Texture2D texture => null;
        public Dictionary<string, string> responseHeaders => new Dictionary<string, string>();
        public override bool keepWaiting => !isDone;
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s);
        public override string ToString() => "WWW(" + url + ")";
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        readonly string className;
        readonly Type type;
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
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => As<T>(Invoke(methodName, args));
        public T GetStatic<T>(string fieldName)
        {
            var f = type?.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            var p = type?.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null && p == null) { Debug.Log("[android] no field " + className + "." + fieldName); return default(T); }
            return As<T>(f != null ? f.GetValue(null) : p.GetValue(null));
        }
        public T Get<T>(string fieldName) => GetStatic<T>(fieldName);
        public void SetStatic<T>(string fieldName, T value) => type?.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)?.SetValue(null, value);
        public void Set<T>(string fieldName, T value) => SetStatic(fieldName, value);
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } string id { get; } }
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        bool authenticated { get; }
        bool underage { get; }
    }
}
