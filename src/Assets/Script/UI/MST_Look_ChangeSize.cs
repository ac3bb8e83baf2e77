/*
 * Animates a UI Image by loading sprites from Resources named spriteName plus a frame number every
 * delay seconds. The number steps up to count and back down to 1 in a ping-pong loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeUisprite : MonoBehaviour
{
    int index = 1;
    bool go = true;
    public string spriteName;
    public float delay;
    public int count;
    float time;
    Image spriet;

    void Start()
    {
        time = Time.time;
        spriet = transform.GetComponent<Image>();
    }

    void Update()
    {
        Laihui();
    }

    public void Laihui()
    {
        if (Time.time - time >= delay)
        {
            spriet.sprite = Resources.Load<Sprite>(spriteName + index.ToString());
            time = Time.time;

            // With count 3, the frames run 1, 2, 3, 2, 1, 2, and so on.
            if (index >= count)
            {
                go = false;
            }
            if (index <= 1)
            {
                go = true;
            }
            if (go)
            {
                index++;
            }
            else
            {
                index--;
            }
        }
    }
}
