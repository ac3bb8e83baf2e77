/*
 * Banker-selection roulette. Show waits 0.6 seconds. With a single candidate it invokes the
 * callback at once. Otherwise Update cycles the highlight among the candidates every 0.1 seconds
 * for exactly 15 steps and stops on the chosen index, then invokes the callback once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class QiangzhuangAction : MonoBehaviour {
    public List<GameObject> objs = new List<GameObject>();
    int targetIndex;
    bool roll;
    float nowTime;
    int nowIndex;
    CallBack cb;
    bool down;
    int allIndex;//总共随机了多少次  
    /// <summary>
    /// Only the multi-candidate path replaces the stored objs and cb. The single-candidate path
    /// leaves them untouched and activates nothing.
    /// </summary>
    public void Show(List<GameObject> objs,int index, CallBack cb)
    {
        StartCoroutine(Wait(objs, index, cb));
        

    }
    IEnumerator Wait(List<GameObject> objs, int index, CallBack cb)
    {
        yield return new WaitForSeconds(0.6f);
        if (objs.Count == 1)
        {
            if (cb != null) cb();
        }
        else
        {
            this.objs = objs;
            this.cb = cb;
            SoundManager.PlaySound("sound_nn/qiangzhuang/qiangchoosesound", 5);
            targetIndex = index;
            roll = true;
            nowTime = Time.time;

            SetNowIndex();
        }
    }
    /// <summary>
    /// Picks a start position that lands on targetIndex after 15 increments. With 4 objects and
    /// target 1: c = 15 % 4 = 3, and start = (1 − 3 + 4) % 4 = 2. Update then increments to 17, and
    /// 17 % 4 = 1. Adding objs.Count keeps the value non-negative when c exceeds targetIndex.
    /// </summary>
    void SetNowIndex()
    {
        int c=15 % objs.Count;
        allIndex = 0;
        nowIndex = (targetIndex - c + objs.Count) % objs.Count;
    }
    void Update()
    {
        if (roll)
        {
            // Steps are timed with Time.time rather than per frame, so the spin speed does not
            // depend on the frame rate.
            if (Time.time - nowTime >= 0.1f)
            {
                nowTime = Time.time;
                nowIndex++;
                allIndex++;

                Choose();
                if (allIndex == 15)
                {
                    roll = false; ;
                    if (cb != null)
                    {
                        cb();
                        // The callback is cleared after firing so a later Update cannot invoke it
                        // again.
                        cb = null;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Only one candidate is visible at a time, and the index is wrapped by modulo.
    /// </summary>
    void Choose()
    {
        foreach(GameObject go in objs)
        {
            go.gameObject.SetActive(false);
        }
        objs[(nowIndex)%objs.Count].gameObject.SetActive(true); ;
    
    }
}
