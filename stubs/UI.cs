// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and for
// TextMeshPro (TMPro): own code written from the scripts' calls. The host delivers taps through the
// pointer handlers.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
        internal bool Tappable => interactable && isActiveAndEnabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A tap: the bound handlers run while the button is interactable.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Tappable) onClick.Invoke();
        }
    }

    /// <summary>Toggles of one group: one of them is on at a time.</summary>
    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;
        ToggleGroup myGroup;

        public ToggleGroup group
        {
            get => myGroup;
            set
            {
                myGroup?.toggles.Remove(this);
                myGroup = value;
                myGroup?.toggles.Add(this);
            }
        }

        /// <summary>onValueChanged runs only when the value changes; turning on turns the group's others off.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && myGroup)
                    foreach (Toggle other in myGroup.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>A tap switches the toggle; one that is on in a group stays on.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Tappable && !(on && myGroup)) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1;
        float current;

        /// <summary>Kept between minValue and maxValue; onValueChanged runs on a change.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}
