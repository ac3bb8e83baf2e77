/*
 * Fades a Text from the color it had when enabled, subtracting an alpha that grows by 0.005 each
 * frame. At alpha zero it deactivates itself, and OnDisable restores the saved color so the next
 * enable starts fully visible again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRig : MonoBehaviour {

    Text text;

    bool go;

    Color c;

    float x;

    private void OnEnable()
    {
        text = transform.GetComponent<Text>();
        go = true;
        c = new Color(text.color.r, text.color.g, text.color.b, text.color.a);
        x = 0;
    }

    private void OnDisable()
    {
        text.color = c;
    }

    // Update is called once per frame
    void Update () {
		if(go)
        {
            x += 0.005f;
            if (text.color.a > 0)
            {
                text.color = c - new Color(0, 0, 0, x);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
	}
}
