// Stand-in for the Unity engine assets and scene components: Resources, TextAsset, Texture2D, Sprite, Audio, Camera, Animation, ParticleSystem, CanvasGroup.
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
            // Assets are files under Engine.ResourcesPath with only the listed extensions, not
            // built assets, and GameObject or component loads go to Engine's prefabs.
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
            // The audio file is only found, never decoded, so the clip has no samples or length,
            // unlike a Unity clip.
            if ((type == typeof(AudioClip) || type == typeof(Object)) && (f = Find(path, AudioExt)) != null) return new AudioClip();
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
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] data;
        internal Texture2D(byte[] file) { LoadImage(file); }
        /// <summary>
        /// Only the PNG or JPEG header is read for the size and no pixels are decoded, while Unity
        /// decodes the whole image.
        /// </summary>
        public bool LoadImage(byte[] file)
        {
            if (!ImageSize(file, out int w, out int h)) return false;
            data = file; width = w; height = h;
            return true;
        }
        /// <summary>
        /// Gives back the bytes passed to LoadImage unchanged, so a JPEG stays JPEG, while Unity
        /// re-encodes the pixels as PNG or JPG.
        /// </summary>
        public byte[] EncodeToPNG() => data ?? new byte[0];
        public byte[] EncodeToJPG() => data ?? new byte[0];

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
        internal Sprite(Texture2D tex) { rect = new Rect(0, 0, tex.width, tex.height); }
        public Rect rect { get; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept, and lengthSamples, channels, frequency and stream are ignored.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        static void Say(AudioClip c) { if (c != null) Engine.LogOutput?.Invoke("[audio] " + c.name); }
        /// <summary>
        /// volumeScale is ignored and nothing plays; only the clip name is logged.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Say(clip);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public static Camera main
        {
            get
            {
                foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera")) { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Ignores the camera's rotation and its orthographic flag and treats it as an unrotated
        /// orthographic camera, while Unity projects through the full camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float hh = orthographicSize, hw = hh * aspect;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * hw, c.y + (p.y / Screen.height * 2 - 1) * hh, c.z + p.z);
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always returns true and plays nothing, while Unity returns false when no clip could be
        /// played.
        /// </summary>
        public bool Play() => true;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get { return ps.color; } set { ps.color = value; } }
        }
        MinMaxGradient color = new MinMaxGradient(Color.white);
        public float playbackSpeed = 1;
        public MainModule main => new MainModule(this);
        public Color startColor { get { return color.color; } set { color.color = value; } }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
