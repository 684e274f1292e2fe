// Stand-in for the Unity engine assets and scene components: Resources, TextAsset, Texture2D, Sprite, Audio, Camera, Animation, ParticleSystem, Canvas, CanvasGroup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] TextExt = { ".txt", ".json", ".csv", ".bytes", ".xml" }, ImageExt = { ".png", ".jpg", ".jpeg" }, AudioExt = { ".wav", ".mp3", ".ogg" };
        internal static void ClearCache() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if ((type == typeof(GameObject) || type == typeof(Object)) && Engine.HasPrefab(path)) return Engine.LoadPrefab(path);
            if (typeof(Component).IsAssignableFrom(type) && Engine.HasPrefab(path)) return Engine.LoadPrefab(path)?.GetComponent(type);
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out var o) && o != null) return o;
            o = Read(path, type);
            if (o != null) { o.name = Path.GetFileName(path); cache[key] = o; }
            return o;
        }

        static Object Read(string path, Type type)
        {
            string f;
            if (type == typeof(Sprite) && (f = Find(path, ImageExt)) != null) return new Sprite(new Texture2D(File.ReadAllBytes(f)));
            if ((type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(Object)) && (f = Find(path, ImageExt)) != null) return new Texture2D(File.ReadAllBytes(f));
            if ((type == typeof(TextAsset) || type == typeof(Object)) && (f = Find(path, TextExt)) != null) return new TextAsset(File.ReadAllBytes(f));
            if ((type == typeof(AudioClip) || type == typeof(Object)) && (f = Find(path, AudioExt)) != null) return new AudioClip { length = 1 };
            return null;
        }

        static string Find(string path, string[] exts)
        {
            foreach (var e in exts) { var f = Path.Combine(Engine.ResourcesPath, path + e); if (File.Exists(f)) return f; }
            // Unity's resource paths ignore case: search again without it
            var dir = Engine.ResourcesPath;
            var parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                string match = null;
                foreach (var d in Directory.GetDirectories(dir)) if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { match = d; break; }
                if (match == null) return null;
                dir = match;
            }
            if (!Directory.Exists(dir)) return null;
            foreach (var e in exts)
                foreach (var file in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileName(file), parts[parts.Length - 1] + e, StringComparison.OrdinalIgnoreCase)) return file;
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { var o = Load<T>(path); return o != null ? new[] { o } : new T[0]; }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class AsyncOperation : YieldInstruction { public bool isDone => true; public float progress => 1; }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        internal Texture2D(byte[] file) { LoadImage(file); }
        public bool LoadImage(byte[] file)
        {
            if (!ImageSize(file, out int w, out int h)) return false;
            data = file; width = w; height = h;
            return true;
        }
        public byte[] EncodeToPNG() => data ?? new byte[0];
        public byte[] EncodeToJPG() => data ?? new byte[0];
        public byte[] EncodeToJPG(int quality) => EncodeToJPG();
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) => Color.white;

        // pixel size from a PNG (IHDR) or JPEG (SOFn) header
        internal static bool ImageSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b == null) return false;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    int m = b[i + 1];
                    if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7) || m == 0xFF) { i++; continue; }
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = (b[i + 5] << 8) | b[i + 6];
                        w = (b[i + 7] << 8) | b[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite(Texture2D tex) : this(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100) { }
        Sprite(Texture2D tex, Rect rect, Vector2 pivot, float ppu) { texture = tex; this.rect = rect; this.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height); pixelsPerUnit = ppu; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture, rect, pivot, 100);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite(texture, rect, pivot, pixelsPerUnit);
        public Texture2D texture { get; }
        public Rect rect { get; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; }
        public float pixelsPerUnit { get; }
        public Vector4 border => Vector4.zero;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples => (int)(length * frequency);
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        static void Say(AudioClip c) { if (c != null) Engine.LogOutput?.Invoke("[audio] " + c.name); }
        public void Play() { Say(clip); isPlaying = clip != null; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void PlayOneShot(AudioClip clip) => Say(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Say(clip);
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Say(clip);
    }

    public static class AudioListener { public static float volume { get; set; } = 1; public static bool pause { get; set; } }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, fieldOfView = 60, depth, nearClipPlane = 0.3f, farClipPlane = 1000;
        public bool orthographic = true;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public int cullingMask = -1;
        public static Camera main
        {
            get
            {
                foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera")) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float hh = orthographicSize, hw = hh * aspect;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * hw, c.y + (p.y / Screen.height * 2 - 1) * hh, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            float hh = orthographicSize, hw = hh * aspect;
            return new Vector3(((w.x - c.x) / hw + 1) / 2 * Screen.width, ((w.y - c.y) / hh + 1) / 2 * Screen.height, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public sealed class AnimationClip : Object { public float length; public bool legacy = true; }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        string playing;
        public bool isPlaying => playing != null;
        public bool Play() { playing = clip != null ? clip.name : name; return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation, PlayMode mode) => Play(animation);
        public void CrossFade(string animation) => Play(animation);
        public bool IsPlaying(string name) => playing == name;
        public void Stop() { playing = null; }
        public void Stop(string name) { if (playing == name) playing = null; }
        public void AddClip(AnimationClip clip, string newName) { }
        public System.Collections.IEnumerator GetEnumerator() { yield break; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string currentState { get; private set; }
        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) => Play(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get { return ps.color; } set { ps.color = value; } }
            public MinMaxCurve startSize { get { return ps.size; } set { ps.size = value; } }
            public MinMaxCurve startLifetime { get { return ps.lifetime; } set { ps.lifetime = value; } }
            public MinMaxCurve startSpeed { get { return ps.speed; } set { ps.speed = value; } }
            public float simulationSpeed { get { return ps.playbackSpeed; } set { ps.playbackSpeed = value; } }
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
        }
        MinMaxGradient color = new MinMaxGradient(Color.white);
        MinMaxCurve size = 1, lifetime = 5, speed = 5;
        float duration = 5;
        bool loop = true, playOnAwake = true, stopped;
        public float playbackSpeed = 1;
        public MainModule main => new MainModule(this);
        public Color startColor { get { return color.color; } set { color.color = value; } }
        public float startSize { get { return size.constant; } set { size.constant = value; } }
        public bool isPlaying => playOnAwake ? !stopped : false;
        public bool isStopped => !isPlaying;
        public void Play() { stopped = false; playOnAwake = true; }
        public void Play(bool withChildren) => Play();
        public void Stop() { stopped = true; }
        public void Stop(bool withChildren) => Stop();
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop();
        public void Pause() { stopped = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public void Simulate(float t) { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public bool overrideSorting, pixelPerfect;
        public float scaleFactor = 1, planeDistance = 100;
        public string sortingLayerName = "Default";
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true, interactable = true, ignoreParentGroups;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
    }
}
