/*
 * Animates a text made of repeating dots. On enable it starts empty, then every delay seconds
 * Update adds one dot up to maxDian dots, after which it starts again from none.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rundian : MonoBehaviour
{
    public float delay = 0.5f;
    public int maxDian = 5;

    int index;
    float now;

    Text text;

    private void OnEnable()
    {
        now = Time.time;

        index = 0;

        text = GetComponent<Text>();

        Show();
    }

    // Update is called once per frame
    public void Update()
    {
        if(Time.time - now > delay)
        {
            now = Time.time;

            index++;

            // With maxDian 5, the text cycles through 0, 1, 2, 3, 4 and 5 dots.
            if(index > maxDian)
            {
                index = 0;
            }

            Show();
        }
    }

    public void Show()
    {
        string d = "";

        for (int i = 0; i < index; i++)
        {
            d += "。";
        }

        text.text = d;
    }
}
