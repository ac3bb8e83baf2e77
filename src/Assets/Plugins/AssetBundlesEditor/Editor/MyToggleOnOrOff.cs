/*
 * Shows an on or off state by activating one of two objects, and raises onChange when the user
 * toggles it. UpdateUI shows k when on and g when off. JustShow sets the state without raising
 * onChange. A pointer click or OnClick flips the state and then raises the event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MY
{
    public class MyToggleOnOrOff : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
    {
        public UnityEvent onChange = new UnityEvent();
        public GameObject k;
        public GameObject g;
        [HideInInspector]
        public bool isOn;

        private void Awake()
        {
        }

        public void UpdateUI(bool isOn)
        {
            // When k is unassigned, both k and g are taken from the first two children, so at
            // least two children are needed.
            if ((Object) this.k == (Object) null)
            {
                this.k = this.transform.GetChild(0).gameObject;
                this.g = this.transform.GetChild(1).gameObject;
            }
            this.isOn = isOn;
            this.k.SetActive(isOn);
            this.g.SetActive(!isOn);
        }

        public void JustShow(bool on)
        {
            this.UpdateUI(on);
        }

        public void OnClick()
        {
            // Lets a script or UI button toggle it; OnPointerClick never reads eventData, so null
            // works.
            this.OnPointerClick((PointerEventData)null);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            this.isOn = !this.isOn;
            this.UpdateUI(this.isOn);
            this.onChange.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
