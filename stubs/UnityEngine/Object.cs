// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, RectTransform, Behaviour, MonoBehaviour, coroutine yields.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in memory. Objects compare equal to null once destroyed, and a
    /// GameObject's transform is read as the first entry of its component list. Transforms form a
    /// parent and child tree, and world position, rotation and scale are computed by walking up
    /// through the parents. Registration, destruction, cloning, searches, message sending and
    /// coroutine stepping are all passed to the Engine class.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver }

    public class Object
    {
        static int nextId;
        internal bool destroyed;
        internal string objName = "";
        internal int instanceId = ++nextId;

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => instanceId;
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && destroyed);

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroy(target);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null, null);

        public static Object FindObjectOfType(Type type) { foreach (var c in Engine.FindAll(type, true)) return c; return null; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeFlag = true, isAsset, keep;
        internal string tagName = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            objName = name;
            Engine.Register(this);
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Engine.Attach(this, rect ? new RectTransform() : new Transform());
            if (components != null)
                foreach (var t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted, and null becomes Untagged; Unity instead throws for a tag that
        /// is not defined in the project.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transform; t != null; t = t.parentT) if (!t.go.activeFlag) return false;
                return true;
            }
        }
        public void SetActive(bool value) { if (value != activeFlag) { activeFlag = value; Engine.SyncTree(transform); } }

        public Component AddComponent(Type type) => Engine.AddComponent(this, type);
        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T t) l.Add(t); return l.ToArray(); }

        internal void Collect<T>(List<T> into, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in comps) if (c is T t) { into.Add(t); if (firstOnly) return; }
            foreach (var ch in transform.children.ToArray()) { ch.go.Collect(into, includeInactive, firstOnly); if (firstOnly && into.Count > 0) return; }
        }
        public T GetComponentInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, includeInactive, true); return l.Count > 0 ? l[0] : default(T); }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, includeInactive, false); return l.ToArray(); }
        public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.parentT) { var c = t.go.GetComponent<T>(); if (c != null) return c; } return default(T); }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);

        public static GameObject Find(string name) => Engine.FindGameObject(name);
        /// <summary>
        /// A tag that no object carries gives an empty array here, whereas Unity throws when the
        /// tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.LiveObjects().FindAll(g => g.tagName == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool suspended;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get { return go != null ? go.name : objName; } set { if (go != null) go.name = value; } }
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled { get { return enabledFlag; } set { if (value != enabledFlag) { enabledFlag = value; Engine.Sync(this); } } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledSent, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1, true);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lpos;
        internal Quaternion lrot = Quaternion.identity;
        internal Vector3 lscale = Vector3.one;

        public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }

        public Transform parent => parentT;
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = lpos + lrot * Vector3.Scale(lscale, p);
            return parentT != null ? parentT.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            if (parentT != null) w = parentT.InverseTransformPoint(w);
            var v = Quaternion.Inverse(lrot) * (w - lpos);
            return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(lpos) : lpos; }
            set { lpos = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * lrot : lrot; }
            set { lrot = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }
        public Vector3 lossyScale => parentT != null ? Vector3.Scale(parentT.lossyScale, lscale) : lscale;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (var t = p; t != null; t = t.parentT) if (t == this) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var ps = p != null ? p.lossyScale : Vector3.one;
                lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.SyncTree(this);
        }
        public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : Engine.LiveObjects().FindAll(g => g.transform.parentT == null).IndexOf(go);
        /// <summary>
        /// On a root transform this does nothing, while Unity reorders root objects within their
        /// scene.
        /// </summary>
        public void SetSiblingIndex(int i) { if (parentT == null) return; var l = parentT.children; l.Remove(this); l.Insert(Math.Max(0, Math.Min(i, l.Count)), this); }
        public void SetAsLastSibling() { if (parentT != null) SetSiblingIndex(parentT.children.Count); }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.Find(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }
        internal virtual void CopyFrom(Transform s) { lpos = s.lpos; lrot = s.lrot; lscale = s.lscale; }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; }
        }
    }

    public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double waitUntil;
        internal int lastFrame;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The header text is dropped; Unity's attribute keeps it for display in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor exists, so m_Type1 and m_Type2 stay null; Unity also
        /// offers forms taking two or three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
