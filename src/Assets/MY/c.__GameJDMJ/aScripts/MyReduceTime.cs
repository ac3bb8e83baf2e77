/*
 * Shows a whole-second countdown on a Text component. SetTime starts it: it activates the object,
 * caches the Text, shows the starting number and resets the tick time. Update then lowers the
 * count once per second. At zero it either deactivates the object or leaves "0" showing, depending
 * on commeHide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MY
{
    [RequireComponent(typeof(Text))]
    public class MyReduceTime : MonoBehaviour
    {
        private bool commeHide = true;
        private float now;
        private float delay;
        private Text text;

        public void SetTime(int delay, bool commeHide = true)
        {
            this.gameObject.SetActive(true);
            this.now = Time.time;
            this.delay = delay;
            this.text = this.GetComponent<Text>();
            this.commeHide = commeHide;
            this.text.text = delay.ToString();
        }

        private void Update()
        {
            // Ticks only after at least one second since the last tick. Because now is reset to
            // the current time, frame lateness is dropped rather than carried over.
            if ((double) Time.time - (double) this.now < 1.0)
                return;
            this.now = Time.time;
            --this.delay;
            // Example: SetTime(3) shows 3, then 2 and 1 on the next ticks; the third tick reaches
            // 0.
            if ((double) this.delay > 0.0)
            {
                this.text.text = this.delay.ToString();
            }
            else
            {
                // Deactivating stops Update until SetTime reactivates the object. Otherwise later
                // ticks keep lowering the count below zero while "0" stays displayed.
                if (this.commeHide)
                {
                    this.gameObject.SetActive(false);
                    return;
                }
                this.text.text = "0";
            }
        }
    }
}
