/*
 * Shows one round's result: for each player entry it places a floating score number, updates that
 * player's gold, ingot or score according to room type, and animates coins between losers, banker
 * and winners. Coins move in two phases. Losing players' coins fly to the banker first, with
 * Common as the callback, and when the counter bankerLoseGold reaches zero the banker pays every
 * winner recorded in bankerLose. When isReConnect is nonzero, balances are left unchanged, no
 * coins fly and the coroutine delays are skipped. Coroutines later hide the win and lose banners
 * and show the full-result button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NNSingleResultUI : WindowBase
{
    List<NumSet> items = new List<NumSet>();
    public NumSet item;
    public GameObject next;
    public GameObject showAll;
    /// <summary>
    /// Maps each non-banker winner's uid to the winScore that Common passes as the coin amount when
    /// the banker pays out; it is rebuilt on every Show.
    /// </summary>
    Dictionary<Int64, int> bankerLose = new Dictionary<long, int>();
    /// <summary>
    /// Holds the total coins sent from losers to the banker, at most 15 per loser; Common subtracts
    /// one per call, and the banker payout starts when it reaches zero.
    /// </summary>
    int bankerLoseGold;

    int isReConnect;
    int canContinue;

    public void Show(JSONObject data)
    {
        var info = data.DeserializeObject<NNsingleResultInfo>();


        // Hides every pooled number from the previous result so GetNum can reuse them.
        foreach (var item in items)
        {
            item.gameObject.SetActive(false);
        }
        isReConnect = info.isReConnect;
        canContinue = info.canContinue;
        // tongsha is compared with 1 and -1 below to choose the banker's special win or loss
        // banner and sound.
        int i = info.tongsha;
        var list = info.items;
        bankerLose = new Dictionary<Int64, int>();
        bankerLoseGold = 0;
        for (int j = 0; j < list.Count; j++)
        {
            Int64 uid = list[j].uid;
            int isBanker = list[j].isBanker;
            Int64 winGold = list[j].winGold;
            int winScore = list[j].winScore;

            var Num = GetNum();
            string n;
            // A winScore of zero also gets the minus sign.
            if (winScore > 0)
                n = "+";
            else
                n = "-";
            // Room types 0 and 2 display winGold and all other types display winScore; the sprite
            // set depends on whether the displayed value is positive.
            if (NNGameController.UI.roomType == 0)
            {
                Num.Set(n, winGold, false, winGold > 0 ? "NumBers/goldNum" : "NumBers/blueNum");
            }
            else if (NNGameController.UI.roomType == 2)
            {
                Num.Set(n, winGold, false, winGold > 0 ? "NumBers/goldNum" : "NumBers/blueNum");
            }
            else
            {
               Num.Set(n,winScore,false, winScore > 0 ? "NumBers/goldNum" : "NumBers/blueNum");
            }

            var player = NNGameController.UI.nowFirstPlayer;

            //胜利和失败特效
            Num.transform.position = NNGameController.UI.GetPlayerByUID(uid).transform.position;
            // Banners and sounds play only for the entry whose uid matches nowFirstPlayer; every
            // other entry gets just the floating number.
            if (uid == player.info.uid)
            {
                transform.Find("win").gameObject.SetActive(false);
                transform.Find("lose").gameObject.SetActive(false);
                transform.Find("tongsha").gameObject.SetActive(false);

                if (winScore > 0)
                {
                    // Example: the tracked player is banker, wins, and tongsha is 1, so the
                    // tongsha banner and sound replace the plain win ones.
                    if (player.info.banker == 1 && i == 1)
                    {
                        transform.Find("tongsha").gameObject.SetActive(true);
                        SoundManager.PlaySound("sound_nn/tongsha", 5);
                    }
                    else
                    {
                        transform.Find("win").gameObject.SetActive(true);
                        SoundManager.PlaySound("sound_nn/GAME_WIN", 5);
                    }
                }

                else if (winScore < 0)
                {
                    transform.Find("lose").gameObject.SetActive(true);
                    if (player.info.banker == 1 && i == -1)
                    {
                        SoundManager.PlaySound("sound_nn/quanshu", 5);
                    }
                    else
                    {
                        SoundManager.PlaySound("sound_nn/GAME_LOST", 5);
                    }
                }
            }
            else
            {
                    Num.transform.position = NNGameController.UI.GetPlayerByUID(uid).transform.position;
            }


            //移动到指定位置
            Num.transform.position = new Vector3(9999, 9999);
            // The number is parked off screen, and WaitScore later moves it between the player's
            // goldStartPos and the player's own position, after 3 seconds unless reconnecting.
            StartCoroutine(WaitScore(Num.transform, NNGameController.UI.GetPlayerByUID(uid).goldStartPos.transform, NNGameController.UI.GetPlayerByUID(uid).transform));

            //修改身上的分数

            player = NNGameController.UI.GetPlayerByUID(uid);
            // Balances change only when isReConnect is 0, so a reconnect replay leaves them as
            // they are.
            if (isReConnect == 0)
            {
                if (NNGameController.UI.roomType == 0)
                {
                    player.info.gold += winGold;
                }
                else if (NNGameController.UI.roomType == 2)
                {
                    player.info.ingot += winGold;
                }
                else
                {
                    player.info.score += winScore;
                }
                
                player.UpdateGold();
            }
            

            // The banker's own entry neither sends nor receives coins here.
            if (isBanker == 1)
            {
                continue;
            }
            else
            {
                //取得庄家
                NNPlayer gaming = NNGameController.UI.GetPlayerByUID(uid);
                NNPlayer banker = NNGameController.UI.players.Find(go => go.info.banker == 1);

                //移动金币
                if (winGold > 0)
                {
                    bankerLose[uid] = winScore;
                    print("showScore    " + winScore);
                }
                else
                {
                    if (isReConnect == 0)
                    {
                        // The coin count is |winScore| capped at 15: a loser with winScore -20
                        // sends 15 coins, and one with -4 sends 4.
                        int gold = Mathf.Abs(winScore);
                        if (gold > 15)
                            gold = 15;
                        bankerLoseGold += gold;
                        NNGameController.UI.moveGold.Show(2, gaming.transform, banker.transform, gold, Common);
                    }
                }

            }
        }

        // With no loser coins nothing would call Common, so WaitCommon starts the payout after a 2
        // second pause by setting the counter to 1 and calling Common once.
        if (bankerLoseGold == 0)
        {
            StartCoroutine(WaitCommon());
        }
        StartCoroutine(WaitHide());
    }

    IEnumerator WaitScore(Transform t1, Transform t2, Transform t3)
    {
        if (isReConnect == 0)
        {
            yield return new WaitForSeconds(3f);
        }
        t1.GetComponent<MoveLerpTo>().MoveTo(t2.position, t3.position);
        // The full-result button shows only when canContinue is 0; this runs once per player
        // entry, each time with the same value.
        showAll.gameObject.SetActive(canContinue == 0);
    }

    IEnumerator WaitHide()
    {
        if (isReConnect == 0)
        {
            yield return new WaitForSeconds(2f);
        }

        SoundManager.PlaySound("sound_nn/fly_Gold", 5);
        transform.Find("win").gameObject.SetActive(false);
        transform.Find("lose").gameObject.SetActive(false);
    }

    IEnumerator WaitCommon()
    {
        //显示庄家的扣分
        if (isReConnect == 0)
        {
            yield return new WaitForSeconds(2f);
            bankerLoseGold = 1;
            Common();
        }
    }

    /// <summary>
    /// Runs as the callback for loser coin flights and once from WaitCommon; the banker payout
    /// happens only on the call that brings the counter to exactly zero.
    /// </summary>
    void Common()
    {
        bankerLoseGold--;
        if (bankerLoseGold == 0)
        {
            var banker = NNGameController.UI.players.Find(go => go.info.banker == 1);
            foreach (var uid in bankerLose.Keys)
            {
                var gaming = NNGameController.UI.GetPlayerByUID(uid);
                NNGameController.UI.moveGold.Show(0, banker.transform, gaming.transform, bankerLose[uid], null);
            }
        }
    }


    NumSet GetNum()
    {
        // Reuses the first inactive number; otherwise it creates one under this window, scales it
        // to 1 and adds it to the pool.
        NumSet go = items.Find(go2 => !go2.gameObject.activeSelf);
        if (go == null)
        {
            go = Instantiate(item);
            go.transform.SetParent(this.transform);
            items.Add(go);
            go.transform.localScale = new Vector3(1, 1);
        }
        return go;
    }

    /// <summary>
    /// 前往下一局游戏
    /// </summary>
    public void OnClickNext()
    {
        NNGameController.UI.ReqReady(1);
    }

    /// <summary>
    /// 查看总结算
    /// </summary>
    public void OnClickShowAll()
    {

        NNAllResultController.ShowView(false);
        NNAllResultController.UI.Show();

    }
}
