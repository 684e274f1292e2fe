// Stand-in for the Unity engine runtime: Engine control API, object registry, life cycle, frames, coroutines, Instantiate, Destroy, SceneManager, UnityPlayer.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static Action<string> LogOutput = Console.WriteLine;
        public static event Action Resetting;
        public static event Action<float, float> Tick;
        public static bool QuitRequested;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, GameObject> builtPrefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly List<string[]> messages = new List<string[]>();
        static List<Component> collecting;   // components created now wait for Awake until this list is flushed
        static bool assetMode, inFrame;
        static string pendingScene;
        internal static string activeScene = "";
        static double fixedAccumulator;
        /// <summary>
        /// Each Frame passes this fixed 1/60 s to Time.BeginFrame, and WaitSeconds counts 60 frames
        /// per second, unlike Unity, where frame time follows the real clock.
        /// </summary>
        const float FrameTime = 1f / 60f;

        // ---------------- control API ----------------
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; builtPrefabs.Remove(path); }

        public static void Reset(string persistentDataPath)
        {
            foreach (var g in objects) Kill(g);
            foreach (var g in builtPrefabs.Values) if (!ReferenceEquals(g, null)) KillTree(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); messages.Clear(); builtPrefabs.Clear();
            collecting = null; assetMode = false; pendingScene = null; activeScene = ""; fixedAccumulator = 0;
            Resources.ClearCache();
            Time.ResetClock();
            Input.ResetState();
            Physics2D.ResetState();
            WWW.Requests.Clear();
            QuitRequested = false;
            Application.persistentDataPath = persistentDataPath;
            if (!string.IsNullOrEmpty(persistentDataPath)) Directory.CreateDirectory(persistentDataPath);
            SystemInfo.ResetId();
            PlayerPrefs.Load();
            Resetting?.Invoke();
        }
        static void KillTree(GameObject g) { foreach (var t in Subtree(g.transform)) Kill(t.go); }
        static void Kill(GameObject g) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void WaitSeconds(float seconds)
        {
            int n = (int)Math.Ceiling(seconds * 60 - 1e-4);
            Step(Math.Max(n, 0));
        }

        public static void ApplicationPause(bool paused) { foreach (var mb in Alive()) if (mb.awoken && mb.go.activeInHierarchy) Send(mb, "OnApplicationPause", paused); }
        public static void ApplicationQuit() { foreach (var mb in Alive()) if (mb.awoken) Send(mb, "OnApplicationQuit"); }

        public static void PointerDown(float x01, float y01) { Input.Pointer(x01, y01, true); Pointer(true); }
        public static void PointerMove(float x01, float y01) { Input.Pointer(x01, y01, Input.held); }
        public static void PointerUp(float x01, float y01) { Input.Pointer(x01, y01, false); Pointer(false); }
        public static void KeyDown(KeyCode key) => Input.keysPending.Add(key);
        /// <summary>
        /// Pointer events go to every live, enabled behaviour that implements the handler, each
        /// with a fresh PointerEventData, no matter what lies under the pointer; Unity's event
        /// system sends them only to the object the pointer hits.
        /// </summary>
        static void Pointer(bool down)
        {
            var data = new PointerEventData();
            foreach (var mb in Alive())
            {
                if (!mb.enabledSent || mb.destroyed) continue;
                try
                {
                    if (down && mb is IPointerDownHandler d) d.OnPointerDown(data);
                    if (!down && mb is IPointerUpHandler u) u.OnPointerUp(data);
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // ---------------- registry ----------------
        internal static void Register(GameObject g) { if (assetMode) g.isAsset = true; else objects.Add(g); }
        internal static List<GameObject> LiveObjects() => objects.FindAll(g => !g.destroyed);
        static List<MonoBehaviour> Alive() => behaviours.FindAll(b => !b.destroyed);

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.comps.Add(c);
            c.suspended = g.isAsset || collecting != null;
            if (g.isAsset) return;
            if (collecting != null) collecting.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component type");
                return null;
            }
            if (type == typeof(Transform)) return g.transform;
            if (type == typeof(RectTransform)) return ToRect(g);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && g.GetComponent(t) == null) AddComponent(g, t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(g, c);
            Sync(c);
            return c;
        }

        static RectTransform ToRect(GameObject g)
        {
            if (g.transform is RectTransform rt) return rt;
            var old = g.transform;
            var n = new RectTransform { go = g, parentT = old.parentT };
            n.CopyFrom(old);
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = n;
            foreach (var ch in old.children) { ch.parentT = n; n.children.Add(ch); }
            g.comps[0] = n;
            old.destroyed = true;
            return n;
        }

        // ---------------- life cycle ----------------
        internal static void Sync(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.suspended || mb.destroyed) return;
            var g = mb.go;
            bool active = g.activeInHierarchy && !g.isAsset;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed) return;
                active = g.activeInHierarchy;
            }
            bool on = active && mb.enabledFlag && mb.awoken;
            if (on && !mb.enabledSent) { mb.enabledSent = true; Send(mb, "OnEnable"); }
            else if (!on && mb.enabledSent) { mb.enabledSent = false; Send(mb, "OnDisable"); }
            if (!active) StopCoroutines(mb, k => true);
        }

        internal static void SyncTree(Transform t)
        {
            var list = new List<Component>();
            foreach (var x in Subtree(t)) list.AddRange(x.go.comps);
            foreach (var c in list) Sync(c);
        }

        static List<Transform> Subtree(Transform t)
        {
            var l = new List<Transform> { t };
            for (int i = 0; i < l.Count; i++) l.AddRange(l[i].children);
            return l;
        }

        static void Flush(List<Component> list)
        {
            foreach (var c in list) c.suspended = false;
            foreach (var c in list) Sync(c);
        }

        static T Collect<T>(Func<T> f)
        {
            if (assetMode || collecting != null) return f();
            var list = new List<Component>();
            collecting = list;
            T r;
            try { r = f(); } finally { collecting = null; }
            Flush(list);
            return r;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int argc, bool anyReturn = true)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var m)) return m;
            MethodInfo best = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && best == null; t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == argc) { best = mi; break; }
                    if (n == 0 || (argc == 0 && n == 1)) best = best ?? mi;
                }
            }
            return methodCache[key] = best;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var ps = m.GetParameters();
                object[] a = ps.Length == 0 ? null : args != null && args.Length == ps.Length ? args
                    : new[] { ps[0].HasDefaultValue ? ps[0].DefaultValue : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                return m.Invoke(mb, a);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            var r = Call(mb, m, args);
            if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
            return true;
        }

        internal static void SendMessage(GameObject g, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            bool any = false;
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    var m = FindMethod(mb.GetType(), method, hasValue ? 1 : 0);
                    if (m == null) continue;
                    any = true;
                    var r = Call(mb, m, hasValue ? new[] { value } : null);
                    if (r is IEnumerator e) StartCoroutine(mb, e, null);
                }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object o, float t)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.timeD + Math.Max(0, t)));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = Subtree(g.transform);
                var mbs = new List<MonoBehaviour>();
                foreach (var t in tree) foreach (var c in t.go.comps) if (c is MonoBehaviour mb) mbs.Add(mb);
                foreach (var mb in mbs) if (mb.enabledSent && !mb.destroyed) { mb.enabledSent = false; Send(mb, "OnDisable"); }
                foreach (var mb in mbs) if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                if (g.destroyed) return;
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                foreach (var t in tree) Kill(t.go);
                foreach (var mb in mbs) StopCoroutines(mb, k => true);
                objects.RemoveAll(x => x.destroyed);
                behaviours.RemoveAll(x => x.destroyed);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledSent) { mb.enabledSent = false; Send(mb, "OnDisable"); }
                    if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                    StopCoroutines(mb, k => true);
                    behaviours.Remove(mb);
                }
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        internal static void DontDestroy(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) g.transform.root.go.keep = true;
        }

        // ---------------- find ----------------
        internal static List<Object> FindAll(Type type, bool firstOnly)
        {
            var r = new List<Object>();
            foreach (var g in objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type == typeof(GameObject)) r.Add(g);
                else foreach (var c in g.comps) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
                if (firstOnly && r.Count > 0) break;
            }
            return r;
        }

        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            var parts = path.Trim('/').Split('/');
            foreach (var g in objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parentT; ok = t != null && t.go.name == parts[i]; }
                if (ok && (!rooted || t.parentT == null)) return g;
            }
            return null;
        }

        // ---------------- Instantiate ----------------
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var o = (Object)memberwiseClone.Invoke(original, null);
                o.instanceId = new Object().instanceId;
                o.name = original.name + "(Clone)";
                return o;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            return Collect(() =>
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                var pairs = new List<KeyValuePair<Component, Component>>();
                var copy = CopyTree(src, map, pairs);
                copy.name = src.name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                if (parent != null) copy.transform.SetParent(parent, worldStays);
                if (pos.HasValue) { copy.transform.position = pos.Value; copy.transform.rotation = rot.Value; }
                return (Object)map[original];
            });
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            g.activeFlag = src.activeFlag; g.tagName = src.tagName; g.layer = src.layer;
            map[src] = g; map[src.transform] = g.transform;
            g.transform.CopyFrom(src.transform);
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CopyTree(ch.go, map, pairs);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
            // Every instance field not marked NonSerialized is copied, including private fields
            // without SerializeField and dictionaries; Unity's Instantiate copies only serialized
            // fields, so fields that Unity would leave at their defaults in a clone keep the
            // source's values here.
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(dst, MapValue(f.GetValue(src), map));
        }

        static object MapValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is Type) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (t.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (var e in (IList)v) l.Add(MapValue(e, map));
                return l;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                map[v] = d;
                foreach (DictionaryEntry e in (IDictionary)v) d[MapValue(e.Key, map)] = MapValue(e.Value, map);
                return d;
            }
            if (t.IsSerializable && !(t.Namespace ?? "").StartsWith("System"))
            {
                var c = memberwiseClone.Invoke(v, null);
                map[v] = c;
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized) f.SetValue(c, MapValue(f.GetValue(v), map));
                return c;
            }
            return v;
        }

        // ---------------- prefabs and scenes ----------------
        internal static bool HasPrefab(string path) => prefabs.ContainsKey(path);
        internal static GameObject LoadPrefab(string path)
        {
            if (builtPrefabs.TryGetValue(path, out var g) && g != null) return g;
            if (!prefabs.TryGetValue(path, out var build)) return null;
            bool savedMode = assetMode; var savedList = collecting;
            assetMode = true; collecting = null;
            try { g = build(); }
            finally { assetMode = savedMode; collecting = savedList; }
            builtPrefabs[path] = g;
            return g;
        }

        /// <summary>
        /// Called outside a frame, the scene is built at once; called during a frame, it is built
        /// at the end of that same frame, after LateUpdate and the destroy queue. Unity finishes a
        /// LoadScene call in the next frame.
        /// </summary>
        internal static void LoadScene(string name)
        {
            if (inFrame) pendingScene = name;
            else DoLoadScene(name);
        }

        static void DoLoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            foreach (var g in LiveObjects()) if (g.transform.parentT == null && !g.keep) DestroyNow(g);
            activeScene = name;
            var list = new List<Component>();
            var saved = collecting;
            collecting = list;
            try { build(); } finally { collecting = saved; }
            Flush(list);
            SceneManager.RaiseLoaded();
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (mb.destroyed || !mb.go.activeInHierarchy || mb.go.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            while (true)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                if (y is WaitForSeconds w) c.waitUntil = Time.timeD + w.seconds;
                return;
            }
        }

        // a coroutine waiting on one that just ended resumes in the same frame, as in Unity
        static void Finish(Coroutine c)
        {
            c.done = true;
            foreach (var w in coroutines.ToArray())
                if (!w.done && w.wait == (object)c && !w.owner.destroyed && w.owner.go.activeInHierarchy) Advance(w);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.timeD >= c.waitUntil - 1e-5;
                case Coroutine other: return other.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (c.owner == (object)mb && !c.done && which(c)) c.done = true;
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.lastFrame >= Time.frameCount) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------------- frame ----------------
        internal static void QueueMessage(string objectName, string method, string text) => messages.Add(new[] { objectName, method, text });

        static bool Ticks(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.enabledSent;

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (var mb in behaviours.ToArray())
                {
                    if (mb.destroyed || mb.started || !mb.enabledSent) continue;
                    mb.started = true; any = true;
                    Send(mb, "Start");
                }
                if (!any) break;
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in behaviours.ToArray()) if (Ticks(mb)) Send(mb, message);
        }

        static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Engine.Step called during a frame");
            inFrame = true;
            try
            {
                Time.BeginFrame(FrameTime);
                Input.BeginFrame();
                var queued = messages.ToArray();
                messages.Clear();
                foreach (var m in queued)
                {
                    var g = GameObject.Find(m[0]);
                    if (g == null) Debug.Log("SendMessage: object " + m[0] + " not found!");
                    else g.SendMessage(m[1], m[2]);
                }
                RunStarts();
                fixedAccumulator += Time.deltaTime;
                while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixed = true;
                    try
                    {
                        Time.fixedTimeD += Time.fixedDeltaTime;
                        Broadcast("FixedUpdate");
                        Physics2D.Simulate(Time.fixedDeltaTime);
                    }
                    finally { Time.inFixed = false; }
                }
                Broadcast("Update");
                StepCoroutines();
                try { Tick?.Invoke(Time.deltaTime, Time.unscaledDeltaTime); }
                catch (Exception e) { Debug.LogException(e); }
                Broadcast("LateUpdate");
                foreach (var d in destroyQueue.ToArray())
                    if (d.Value <= Time.timeD + 1e-5) { destroyQueue.Remove(d); DestroyNow(d.Key); }
                destroyQueue.RemoveAll(d => d.Key.destroyed);
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; DoLoadScene(s); }
            }
            finally { inFrame = false; Input.EndFrame(); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here; Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }
    public struct Scene
    {
        /// <summary>
        /// Only the name is kept; Unity's Scene also has members such as buildIndex and path.
        /// </summary>
        public string name { get; internal set; }
    }
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string method, string text) => UnityEngine.Engine.QueueMessage(objectName, method, text);
    }
}
