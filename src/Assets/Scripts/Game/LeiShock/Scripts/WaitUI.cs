/*
 * Drives the round countdown panel. ChangeState shows one of three state images (1 bet, 2 draw, 3
 * rest) and loads the remaining time into timeNum, and Update counts lefttime down every frame. In
 * the bet state, a one-shot flag starts a warning sound once per second when under five seconds
 * remain. Entering the draw state also schedules the switch to rest, which resets the game UI
 * through CHGameController.UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaitUI : MonoBehaviour
{
    public Image xiazhu;
    public Image chujiang;
    public Image xiuxi;
    public NumSet timeNum;
    public float lefttime;
    public float halftime;

    int nowstate = 0;//0闲置 1下注 2出奖 3休息
    bool baojing;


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
        // baojing is set only when the bet state begins, so the warning coroutine starts once per
        // bet phase, and it ends itself when nowstate leaves 1.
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
            SoundManager.PlaySound("TIME_WARNING", 5);
            yield return new WaitForSeconds(1);
        }
    }

    public void ChangeState(int state,int leftTime)
    {
        nowstate = state;
        halftime = 3;
        xiazhu.gameObject.SetActive(nowstate == 1);
        chujiang.gameObject.SetActive(nowstate == 2);
        xiuxi.gameObject.SetActive(nowstate == 3);
        if (state == 1)
        {
            lefttime = leftTime;
            timeNum.SetChange("", lefttime, false, "NumBers/clockNum");
            baojing = true;
        }
        if (state == 2)
        {
            // halftime seconds are kept back for the rest phase: with leftTime 10 the draw shows
            // 7, and after 7 seconds ChangeStateTime shows the remaining 3.
            lefttime = leftTime - halftime;
            timeNum.SetChange("", lefttime, false, "NumBers/clockNum");

            //出奖结束后转为休息
            StartCoroutine(ChangeStateTime(leftTime - halftime));
        }
    }

    IEnumerator ChangeStateTime(float time)
    {
        yield return new WaitForSeconds(time);
        lefttime = halftime;
        timeNum.SetChange("", lefttime, false, "NumBers/clockNum");
        nowstate = 3;
        CHGameController.UI.state = 0;
        xiazhu.gameObject.SetActive(nowstate == 1);
        chujiang.gameObject.SetActive(nowstate == 2);
        xiuxi.gameObject.SetActive(nowstate == 3);
        CHGameController.UI.Init(false);
        CHGameController.UI.core.ReStart();
        CHGameController.UI.chchoose.Init();
        CHGameController.UI.result.gameObject.SetActive(false);
        CHGameController.UI.banker.ZiDongApply();
    }

    

    
}
