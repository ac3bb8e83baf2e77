/*
 * Fades the Image on this object in and out forever, changing alpha by 0.03 per frame and forcing
 * its RGB to white. If no Image is found, go stays false and nothing runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSpriteApli : MonoBehaviour
{
    Image img;
    bool go = false;
    bool up = false;
    bool down = false;
    private void OnEnable()
    {
        if (img == null)
            img = transform.GetComponent<Image>();
        if (img != null)
            go =true;
        up = true;
    }
    void Update()
    {
        if (go)
        {
            if (up)
            {
                if (img.color.a < 1)
                    img.color = new Color(1, 1, 1, img.color.a + 0.03f);
                else
                {
                    up = false;
                    down = true;
                }
            }
            
            // This runs in the same frame the up branch flips the flags, so the direction reverses
            // with no idle frame.
            if(down)
            {
                if (img.color.a > 0)
                    img.color = new Color(1, 1, 1, img.color.a - 0.03f);
                else
                {
                    up = true;
                    down = false;
                }
            }
        }
    }
}
