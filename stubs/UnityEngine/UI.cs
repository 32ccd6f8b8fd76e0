// Stand-in for UnityEngine.UI and UnityEngine.Events: the UI components keep their state (text,
// colour, sprite, toggle and focus) and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        /// <summary>
        /// This compares exactly. Unity's Color equality allows a small tolerance, so colours made
        /// by Color32 conversion or arithmetic can be unequal here yet equal in Unity.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    /// <summary>A blank placeholder image: art is not part of the scripts.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// rect, pivot and pixelsPerUnit are ignored, while Unity's sprite takes its bounds and
        /// pivot from them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite("sprite") { texture = texture }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps the clip and the playing flag; no sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        /// <summary>The selected UI element (EventSystem's current selection). A new selection
        /// takes effect at the end of the frame, as Unity's input fields gain focus.</summary>
        internal static Selectable focused;
        internal static Selectable pending;
        private static bool changing;
        internal static void EndFrame() { if (changing) { focused = pending; changing = false; } }
        internal static void Focus(Selectable s) { pending = s; changing = true; }
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
        public virtual void Select() { Focus(this); }
    }

    /// <summary>Comes with its Image, as the editor's UI menu makes it.</summary>
    [RequireComponent(typeof(Image))]
    public class Button : Selectable, EventSystems.IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Toggle : Selectable, EventSystems.IPointerClickHandler
    {
        /// <summary>A click flips it, firing onValueChanged.</summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable && isActiveAndEnabled) isOn = !isOn; }
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        private bool _isOn;
        public bool isOn
        {
            get { return _isOn; }
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
        public void SetIsOnWithoutNotify(bool value) { _isOn = value; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        private int _value;
        /// <summary>The selected option; with no options it stays 0.</summary>
        public int value
        {
            get { return _value; }
            set { var v = options.Count == 0 ? 0 : Math.Clamp(value, 0, options.Count - 1); if (_value == v) return; _value = v; onValueChanged.Invoke(v); }
        }
        public void ClearOptions() { options.Clear(); _value = 0; }
        public void AddOptions(List<string> texts) { options.AddRange(texts.Select(t => new OptionData(t))); }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        private string _text = "";
        public string text
        {
            get { return _text; }
            set { var v = value ?? ""; if (_text == v) return; _text = v; onValueChanged.Invoke(v); }
        }
        public bool isFocused { get { return focused == this; } }
        public void SetTextWithoutNotify(string value) { _text = value ?? ""; }
        private Graphic _placeholder;
        /// <summary>The hint shown while the field is empty: a Text child, as the editor makes it.</summary>
        public Graphic placeholder
        {
            get
            {
                // An unset placeholder is made as a child Text on first read. Unity's gives null
                // until one is assigned.
                if (_placeholder == null)
                {
                    var go = new GameObject("Placeholder");
                    go.transform.SetParent(transform);
                    _placeholder = go.AddComponent<Text>();
                }
                return _placeholder;
            }
            set { _placeholder = value; }
        }
        public void ActivateInputField() { Select(); }
        /// <summary>What typing into the field and leaving it does (the host's "set" command).</summary>
        public void Type(string value) { Select(); text = value; onEndEdit.Invoke(text); }
    }
}
