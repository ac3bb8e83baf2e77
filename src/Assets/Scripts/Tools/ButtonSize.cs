/*
 * Scales a UI element up while the pointer is over it, and back toward its normal size after the
 * pointer leaves. The pointer handlers only set a flag. Update reads that flag every frame and
 * moves the uniform scale one step toward the target, so the size changes gradually instead of
 * jumping.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MY
{
    public class ButtonSize : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
    { 

        public float from = 1f;
        public float to = 1.15f;
        private bool enter = false;
        /// <summary>
        /// Seconds a full change from 'from' to 'to' should take. With from 1, to 1.15 and delay
        /// 0.1, the rate is 1.5 per second, which is about 0.025 per frame at 60 fps.
        /// </summary>
        private float delay = 0.1f;
        public void OnPointerEnter(PointerEventData eventData)
        {
            enter = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            enter = false;
        }

        void OnEnable()
        {
            // Resets to normal size, so an element disabled in the middle of the animation does
            // not reappear enlarged.
            transform.localScale = new Vector3(1, 1, 1);

        }
        void Update()
        {
            if (enter)
            {
                if (to > from)
                {
                    if (transform.localScale.x < to)
                    {
                        float temp = transform.localScale.x + (to - from) / delay * Time.deltaTime;
                        transform.localScale = new Vector3(temp,temp,temp);
                    }
                }
                else
                {
                    if (transform.localScale.x > to)
                    {

                        float temp = transform.localScale.x + (to - from) / delay * Time.deltaTime;
                        transform.localScale = new Vector3(temp, temp, temp);
                    }
                }
            }
            else
            {
                if (to > from)
                {

                    // Shrinking stops at 1 rather than at 'from'. It subtracts the same signed
                    // rate that growing adds.
                    if (transform.localScale.x > 1)
                    {

                        float temp = transform.localScale.x - (to - from) / delay * Time.deltaTime;
                        transform.localScale = new Vector3(temp, temp, temp);
                    }
                }
                else
                {
                    if (transform.localScale.x < 1)
                    {

                        float temp = transform.localScale.x - (to - from) / delay * Time.deltaTime;
                        transform.localScale = new Vector3(temp, temp, temp);
                    }
                }
            }
        }
    }
}
