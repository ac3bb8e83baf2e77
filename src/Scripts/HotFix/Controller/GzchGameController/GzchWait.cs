/*
 * Drives the phase banner and clock. ChangeState, called from GzchGameUI, picks the banner (1
 * betting, 2 draw, 3 rest) and sets lefttime; Update decrements it each frame and draws whole
 * seconds. In the draw phase, a coroutine switches to rest after leftTime − 3 seconds and resets
 * the game screen through GzchGameController.UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GzchWait : MonoBehaviour
{
    public Image xiazhu;
    public Image chujiang;
    public Image xiuxi;
    public NumSet time;

    public float lefttime;



    private int nowstate;
    private bool baojing;

    private void Update()
    {
        SurplusTime();
    }

    public void SurplusTime()
    {
        if (lefttime > 0)
        {
            lefttime -= Time.deltaTime;
        }
        else
        {
            lefttime = 0;
        }
        // The cast truncates, so 4.7 seconds shows as 4.
        time.Set("",(int)lefttime,false, "NumBers/clockNum");
        // baojing is armed only on entering state 1, so the warning starts once below 5 seconds;
        // BaoJing then beeps every second until nowstate leaves 1.
        if (lefttime < 5 && baojing)
        {
            baojing = false;
            StartCoroutine(BaoJing());
        }
    }

    IEnumerator BaoJing()
    {
        while (nowstate == 1)
        {
            SoundManager.PlaySound("ppc/TIME_WARNING", 5f);
            yield return new WaitForSeconds(1);
        }
    }

    public void ChangeState(int state,int leftTime)
    {
        nowstate = state;
        xiazhu.gameObject.SetActive(nowstate == 1);
        chujiang.gameObject.SetActive(nowstate == 2);
        xiuxi.gameObject.SetActive(nowstate == 3);

        if (state == 1)
        {
            lefttime = leftTime;
            baojing = true;
        }
        if (state == 2)
        {
            // A leftTime of 15 gives a 12-second draw clock, then 3 seconds of rest.
            lefttime = leftTime - 3;
            StartCoroutine(ChangeStateTime(leftTime-3));
        }
    }

    IEnumerator ChangeStateTime(float time)
    {
        yield return new WaitForSeconds(time);

        lefttime = 3;
        nowstate = 3;
        xiazhu.gameObject.SetActive(nowstate == 1);
        chujiang.gameObject.SetActive(nowstate == 2);
        xiuxi.gameObject.SetActive(nowstate == 3);

        // Resets the game screen for the rest phase: Init() leaves coroutines running, and the
        // wheel, choices and result window are reset or hidden.
        GzchGameController.UI.Init();
        GzchGameController.UI.core.ReStart();
        GzchGameController.UI.gzchChoose.Init();
        GzchGameController.UI.result.gameObject.SetActive(false);

        GzchGameController.UI.banker.ZiDongApply();
    }
}
