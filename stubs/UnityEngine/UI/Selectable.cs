// Stand-in for Unity's UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, InputField) (see README).
// State and events only; a click reaches Button/Toggle through IPointerClickHandler (sent by UnityEngine.Device).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Parent CanvasGroups are not consulted; in Unity a control also stops being interactable
        /// when a parent CanvasGroup is not interactable.
        /// </summary>
        protected bool usable => interactable && enabled && gameObject.activeInHierarchy;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (usable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;
        ToggleGroup m_Group;
        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.toggles.Remove(this); m_Group = value; if (value) { value.toggles.Add(this); if (m_IsOn) value.SwitchOffOthers(this); } }
        }
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; if (value && m_Group) m_Group.SwitchOffOthers(this); onValueChanged.Invoke(value); }
        }
        // A toggle that is on in a group which may not be all off stays on when clicked.
        public void OnPointerClick(PointerEventData eventData) { if (usable && !(m_IsOn && m_Group && !m_Group.allowSwitchOff)) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal List<Toggle> toggles = new List<Toggle>();
        internal void SwitchOffOthers(Toggle on) { foreach (var t in toggles.ToArray()) if (t != on) t.isOn = false; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float m_Value;
        RectTransform m_HandleRect;
        // Unset (a prefab's slider): the handle of Unity's default slider hierarchy.
        public RectTransform handleRect
        {
            get => m_HandleRect ? m_HandleRect : (m_HandleRect = transform.Find("Handle Slide Area/Handle") as RectTransform);
            set => m_HandleRect = value;
        }
        public float value
        {
            get => m_Value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
