// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems and TextMesh Pro (TMPro):
// not Unity. The controls keep their values; setting a Slider, Toggle or TMP_Dropdown value raises its
// onValueChanged, as Unity's do.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try
                {
                    call?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                try
                {
                    call?.Invoke(arg0);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        [SerializeField] private Color graphicColor = Color.white;

        public Color color { get => graphicColor; set => graphicColor = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite imageSprite;

        public Sprite sprite { get => imageSprite; set => imageSprite = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] private string textValue = "";

        public string text { get => textValue; set => textValue = value; }
    }

    public class Selectable : Behaviour
    {
        [SerializeField] private bool isInteractable = true;

        public bool interactable { get => isInteractable; set => isInteractable = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float min;
        [SerializeField] private float max = 1f;
        [SerializeField] private float current;

        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value
        {
            get => current;
            set
            {
                float clamped = Mathf.Clamp(value, min, max);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(current);
                }
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool on;

        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(on);
                }
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>A blank, named placeholder for a font.</summary>
    public sealed class TMP_FontAsset : Object
    {
        public TMP_FontAsset(string name) => this.name = name;
    }

    public class TMP_Text : Graphic
    {
        [SerializeField] private string textValue = "";
        [SerializeField] private TMP_FontAsset textFont;
        [SerializeField] private float size = 36f;

        public string text { get => textValue; set => textValue = value; }
        public TMP_FontAsset font { get => textFont; set => textFont = value; }
        public float fontSize { get => size; set => size = value; }
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) => this.text = text;
        }

        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] private int selected;

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged { get; } = new DropdownEvent();

        public int value
        {
            get => selected;
            set
            {
                int clamped = Math.Max(0, Math.Min(value, options.Count - 1));
                if (clamped != selected)
                {
                    selected = clamped;
                    onValueChanged.Invoke(selected);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }

        public void AddOptions(List<string> texts) => texts.ForEach(t => options.Add(new OptionData(t)));

        /// <summary>
        /// This stub's method has an empty body, so nothing shown changes. In TextMesh Pro it
        /// updates the dropdown's caption text and image to match the selected option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}
