/*
 * Timed speech bubble. speak sets the text and shows the object. LateUpdate keeps the background
 * sized to the text and hides the object once Delay seconds have passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Speak : MonoBehaviour
{
    public float Delay = 2.0f;

    public Image img;
    public Text text;
    private RectTransform rect;

    private float now;
    private void LateUpdate()
    {
        // Pads the background 50 wide and 20 tall around the text. This needs rect, which is
        // assigned only in speak.
        img.GetComponent<RectTransform>().sizeDelta = new Vector2(rect.sizeDelta.x + 50, rect.sizeDelta.y + 20);
        if (Time.time - now > Delay)
        {
            gameObject.SetActive(false);
        }
    }

    public void speak(string str,float delay = 2.5f)
    {
        Delay = delay;
        gameObject.SetActive(true);
        rect = text.GetComponent<RectTransform>();
        now = Time.time;
        text.text = str;
    }
}
