// Stand-in for the Unity engine UI: UnityEngine.UI (Graphic, Text, Image, Button, ScrollRect, Dropdown), UnityEngine.EventSystems, UnityEngine.Events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Calls the methods wired to it in the scene: an object and the name of its method, which takes
    /// the value or nothing. Instantiate points a copy's calls at the copied objects.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [Serializable] class Call { public UnityEngine.Object target; public string method; }
        readonly List<Call> calls = new List<Call>();
        public void AddPersistentListener(UnityEngine.Object target, string method) { calls.Add(new Call { target = target, method = method }); }
        public void Invoke(T0 arg0)
        {
            foreach (var c in calls.ToArray())
            {
                var m = c.target.GetType().GetMethod(c.method);
                m.Invoke(c.target, m.GetParameters().Length == 0 ? null : new object[] { arg0 });
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class PointerEventData { }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public Text() { color = new Color(0.196f, 0.196f, 0.196f, 1); }
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite m_OverrideSprite;
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; } set { m_OverrideSprite = value; } }
        /// <summary>
        /// Uses the sprite rect's pixel size as is; Unity divides it by the pixels-per-unit ratio
        /// and copies anchorMin to anchorMax.
        /// </summary>
        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class ScrollRect : MonoBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector2 m_Normalized = new Vector2(0, 1);
        /// <summary>
        /// Invokes onValueChanged on every set, even with an unchanged value; Unity's ScrollRect
        /// reports changes from LateUpdate.
        /// </summary>
        public Vector2 normalizedPosition { get { return m_Normalized; } set { m_Normalized = value; onValueChanged.Invoke(value); } }
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { normalizedPosition = new Vector2(value, m_Normalized.y); } }
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { normalizedPosition = new Vector2(m_Normalized.x, value); } }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public Text captionText;
        public Image captionImage;
        public List<OptionData> options = new List<OptionData>();
        int m_Value;
        public int value
        {
            get { return m_Value; }
            set
            {
                // Clamps before comparing and goes on with no options; Unity returns on an empty
                // list or on a raw value equal to the current one, so setting 99 with three
                // options at index 2 invokes there but not here.
                int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }
        public void RefreshShownValue()
        {
            var o = m_Value < options.Count ? options[m_Value] : null;
            if (captionText != null) captionText.text = o != null ? o.text ?? "" : "";
            if (captionImage != null) captionImage.sprite = o?.image;
        }
    }
}
