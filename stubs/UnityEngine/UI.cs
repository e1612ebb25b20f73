// Stand-in for Unity's UI and events: Text, Image, Button, Slider, InputField and Dropdown hold their
// values and raise onValueChanged when a value changes; UnityEvent holds and calls its listeners.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent<T0>)MemberwiseClone();
            copy.listeners = new List<UnityAction<T0>>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float min, max = 1, current;
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value
        {
            get => current;
            set
            {
                float v = System.Math.Clamp(value, min, System.Math.Max(min, max));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        string current = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => current;
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        int current;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public void AddOptions(List<OptionData> options) => this.options.AddRange(options);

        public int value
        {
            get => current;
            // No clamp to the option list here, unlike Unity, which clamps the value to the range
            // from 0 to the option count minus one.
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
