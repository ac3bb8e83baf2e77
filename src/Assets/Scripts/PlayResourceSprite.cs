/*
 * Plays a frame animation on an Image by loading sprites named spriteBasePath plus a frame index
 * from Resources, one frame every speed seconds. OnEnable restarts at startWith, and Update calls
 * Choose and then advances the index; Choose handles the end by hiding, looping or invoking the
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 播放动态图组件
/// 路径要求以0为结尾的图片，数量不能过10，如果过10就可以不配0，或者用count值调
/// </summary>
public class PlayResourceSprite : MonoBehaviour
{
    public string spriteBasePath="";
    public float speed=0.15f;
    public int spriteCount;
    public int startWith;
    public bool loop;
    private float now;
    private int x;
    public bool OnFinishHide;
    Image img;
    CallBack back;
    private void OnEnable()
    {
        if (img==null)
        {
            img = GetComponent<Image>();
        }
        // Backdating by speed makes the first Update advance without waiting.
        now = Time.time-speed;
        x = startWith;
        Choose();
    }

    void Choose()
    {
        if (x>=spriteCount)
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
               // x keeps rising past the end, so this equality calls back only on the first tick
               // after the last frame.
               if (back!=null && x==spriteCount)
                {
                    back();
                }
                
                return;
            }
            
        }
        string path = spriteBasePath;
        if (x >= 10)
        {
            // A base ending in 0 yields two-digit names: "boom0" gives "boom03" for frame 3 and
            // "boom12" for frame 12.
            if (path.EndsWith("0"))
            {
                path = path.Remove(path.Length - 1);
            }

            
        }


        var sp = Resources.Load<Sprite>(path + x.ToString());
        if (sp==null)
        {
            print(path + x.ToString());
        }
        img.sprite = sp;
    }

    void Update()
    {
        if (Time.time-now>=speed)
        {
            now = Time.time;
            Choose();
      
            x++;
        }
    }

    public void SetCallBack(CallBack callBack)
    {
       
        back = callBack;
    }
}
