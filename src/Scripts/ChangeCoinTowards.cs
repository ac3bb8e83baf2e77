/*
 * Counts a Text label from one coin amount to another in fixed steps every 0.1 seconds, then shows
 * the exact target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeCoinTowards : MonoBehaviour
{
    public Text targetLabel;
    int pre;
    int now;
    int add;
    float delay;
    void Start()
    {
        if (targetLabel == null)
        {
            targetLabel = transform.GetComponent<Text>();
        }
    }

    public void Change(int previous, int nowGold,float time)
    {
        Start();
        this.pre = previous;
        this.now = nowGold;
        this.delay = time;

        // E.g. 100 to 250 over 1.5 s steps by 10; a difference below time*10 truncates to 0, and
        // the label jumps straight to the target.
        add = (int)((nowGold - previous) / (delay * 10));
        StartCoroutine(Change());
    }

    IEnumerator Change()
    {
        while (add != 0 && System.Math.Abs( now-pre)>System.Math.Abs(add))
        {
            pre += add;
            targetLabel.text = pre.ToString();
            yield return new WaitForSeconds(0.1f);
        }
        targetLabel.text = now.ToString();
    }
}
