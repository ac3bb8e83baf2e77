/*
 * Animates by switching on the children of this object in order, one step every speed seconds.
 * OnEnable gathers and hides all children, and Update calls Choose and then advances x; with Add
 * set, earlier children stay visible so the sequence builds up instead of swapping.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本质是播放预制，该预制可以用图片表示，用for去轮流激活自身节点（false->true）
/// </summary>
public class PlaySprite : MonoBehaviour
{
    public List<GameObject> objs = new List<GameObject>();
    public float speed=0.15f;

    public bool loop;
    public bool Add;
    private float now;
    private int x;
    public bool OnFinishHide;

    CallBack back;

    private void OnEnable()
    {
        objs.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            objs.Add(transform.GetChild(i).gameObject);
            transform.GetChild(i).gameObject.SetActive(false);
        }

       

        now = Time.time - speed;
        x = 0;
        Choose();
    }

    void Choose()
    {
        if (x >= objs.Count)
        {

            if (OnFinishHide)
            {
                // Only the children are hidden here; the object itself stays active.
                for (int i = 0; i < objs.Count; i++)
                {
                    objs[i].gameObject.SetActive(false);
                }
                return;
            }

            if (loop)
            {

                x = 0;
                if (Add)
                {
                   
                    for (int i = 0; i < objs.Count; i++)
                    {
                        objs[i].gameObject.SetActive(false);
                    }

                    // -1 lets Update's increment bring x back to 0, leaving one blank step after
                    // all children are hidden before the build restarts.
                    x = -1;
                    return;
                }

            }
            else
            {
                if (back!=null && x == objs.Count)
                {
                    back();
                }
                
                return;
            }

        }
      



        // Without Add every child is hidden first, so only objs[x] ends up visible.
        for (int i = 0; i < objs.Count; i++)
        {
            if (!Add)
            {
                objs[i].gameObject.SetActive(false);
            }
           
        }
        objs[x].gameObject.SetActive(true);
    }

    void Update()
    {
        if (Time.time - now >= speed)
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
