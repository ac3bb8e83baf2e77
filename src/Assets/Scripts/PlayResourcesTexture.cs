/*
 * Same frame player as the sprite version, but it loads Textures into a RawImage, counts
 * spriteCount frames from startWith, and can ping-pong. Update draws the current frame through
 * Choose and then steps x up, or up and down when goAndReturn is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字从0开始
/// </summary>
public class PlayResourcesTexture : MonoBehaviour
{
    public string spriteBasePath = "";
    public float speed = 0.15f;
    public int spriteCount;
    public int startWith;
    public bool loop = true;
    private float now;
    private int x;
    public bool OnFinishHide;
    RawImage img;

    public bool goAndReturn;
   
    CallBack back;
   
    private void OnEnable()
    {
        if (img == null)
        {
            img = GetComponent<RawImage>();
        }
        now = Time.time - speed;
        x = startWith;
        Choose();
    }

    void Choose()
    {
        // Frames run from startWith to startWith + spriteCount - 1, so the end check is offset by
        // startWith.
        if (x >= spriteCount+ startWith)
        {

            if (OnFinishHide)
            {
                gameObject.SetActive(false);
                return;
            }

            if (loop)
            {

                x = startWith;
            }
            else
            {
                if (back!=null && x == spriteCount + startWith)
                {
                    back();
                }
                return;
            }

        }
        string path = spriteBasePath;
        if (x >= 10)
        {
            if (path.EndsWith("0"))
            {
                path = path.Remove(path.Length - 1);
            }


        }


        var sp = Resources.Load<Texture>(path + x.ToString());
        if (sp == null)
        {
            Debug.LogError(path + x.ToString());
        }
        img.texture = sp;
    }

    bool up = true;
    void Update()
    {
        if (Time.time - now >= speed)
        {
            now = Time.time;
            Choose();
            if (goAndReturn)
            {
                if (up)
                {
                    x++;
                }
                else
                {
                    x--;
                }

                // Direction flips at either end: with startWith 0 and spriteCount 3 the frames go
                // 0,1,2,1,0,1, so x stays in range and Choose's end branch is not reached while
                // spriteCount is at least 2.
                if (x == spriteCount + startWith - 1)
                {
                    up = false;
                }
                else if (x == startWith)
                {
                    up = true;
                }
            }
            else
            {
                x++;
            }
           
        }
    }


    public void SetCallBack(CallBack callBack)
    {
        back = callBack;
    }
}
