/*
 * Shows a countdown label: SetDelay shows the object with a message and a seconds count, and
 * Update lowers the count about once per second, hiding the object after zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class NNDelayInfo : MonoBehaviour {
    int leftTime;
    string info;
    float now;
    public Text t;
    public void SetDelay(string info, int leftTime) {
        gameObject.SetActive(true);
        // A negative count hides the object at once without showing text.
        if (leftTime < 0) {
            gameObject.SetActive(false);
            return;
        }
        now = Time.time;
        this.info = info;
        this.leftTime = leftTime;
        ShowInfo();
    }
    void Update() {
        if (Time.time - now > 1) {
            now = Time.time;
            if (leftTime > 0) {
                leftTime--;
                ShowInfo();
            } else {
                gameObject.SetActive(false);
            }
        }
    }

    void ShowInfo() {
        t.text = info + " " + leftTime;
    }
}
