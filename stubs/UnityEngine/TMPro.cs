// Stand-in for TextMesh Pro's input field and dropdown: they keep their text, options and value.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        private string _text = "";
        public string text
        {
            get { return _text; }
            // Stores the value as given, while TMP's setter also cuts it to characterLimit and
            // applies the content type's validation.
            set { var v = value ?? ""; if (_text == v) return; _text = v; onValueChanged.Invoke(v); }
        }
    }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData() { }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        private int _value;
        public int value
        {
            get { return _value; }
            set { var v = options.Count == 0 ? 0 : Math.Clamp(value, 0, options.Count - 1); if (_value == v) return; _value = v; onValueChanged.Invoke(v); }
        }
    }
}
