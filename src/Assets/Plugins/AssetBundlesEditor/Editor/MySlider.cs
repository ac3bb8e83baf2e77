/*
 * Draws a horizontal 0–1 slider by sizing a left-pivoted fill rect as a fraction of the background
 * rect's width. It also moves an optional handle to the fill's end. Set clamps the value,
 * re-measures the background, updates the visuals and raises OnChangeValue. Awake, gizmo drawing
 * and pointer down or drag all go through Set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MY
{
    public class MySlider : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IDragHandler
    {
        public Direction direction = Direction.leftToRingh;
        public UnityEvent OnChangeValue = new UnityEvent();
        [Range(0.0f, 1f)]
        public float value;
        public RectTransform fillImage;
        public RectTransform black;
        public RectTransform handle;
        private float rectw;
        private float recth;
        private GameObject child;

        private void Awake()
        {
            this.Init();
            this.Set(this.value);
        }

        private void Init()
        {
            this.rectw = this.black.sizeDelta.x;
            this.recth = this.black.sizeDelta.y;
            // A left-middle pivot at minus half the background width makes the fill grow rightward
            // from that left edge.
            this.fillImage.pivot = new Vector2(0.0f, 0.5f);
            this.fillImage.transform.localPosition = new Vector3(-this.rectw/2f, 0.0f, 0.0f);
        }

        public void Set(float value)
        {
            if ((double) value > 1.0)
                value = 1f;
            if ((double) value < 0.0)
                value = 0.0f;
            // Without a fill rect, Set returns early: the stored value stays unchanged and no
            // event fires.
            if ((Object) this.fillImage == (Object) null)
                return;
            this.Init();
            // Example: with a 400-wide background and value 0.25, the fill becomes 100 wide and
            // the handle sits at local x 100.
            float num = this.rectw*value;
            this.fillImage.sizeDelta = new Vector2(num, this.recth);
            if ((Object) this.handle != (Object) null)
                this.handle.transform.localPosition = new Vector2(num, 0.0f);
            this.value = value;
            this.OnChangeValue.Invoke();
        }

        public void OnClaueChange()
        {
        }

        /// <summary>
        /// Reapplies the value in the editor so inspector edits show in the scene. This also
        /// invokes OnChangeValue.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (!this.enabled || (Object) this.fillImage == (Object) null || (Object) this.black == (Object) null)
                return;
            this.Set(this.value);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if ((Object) this.child == (Object) null)
            {
                this.child = new GameObject("childPos");
                this.child.transform.SetParent(this.transform);
                this.child.transform.localPosition = new Vector3(-this.rectw/2f, 0.0f, 0.0f);
            }
            // Example: on a 1920-wide screen with a 400-wide background, a 300-pixel offset from
            // the left-edge child gives 300/400/1920*1280 = 0.5.
            Set((eventData.position.x - this.child.transform.position.x)/this.rectw/Screen.width*1280f);
        }

        public void OnDrag(PointerEventData eventData)
        {
            this.OnPointerDown(eventData);
        }
    }
}
