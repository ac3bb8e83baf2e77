/*
 * Queues prize entries and shows them one at a time in a popup, adding each prize to the user's
 * totals as it is shown. SetShow adds to or replaces the queue and calls Show only when no prize
 * is already on screen. Show plays a sound, opens the view if it is inactive, and displays and
 * credits the first entry. It then refreshes the gold display for the current room type and
 * removes that entry. OnClickSure hides the window and, while entries remain, calls Show again
 * after 0.3 seconds; once the queue is empty it clears isShow and runs follow-ups that depend on
 * the room.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class GetPrizeUI : WindowBase
{
    public Text goldText;
    public GameObject quan;

    List<PrizeInfo> infos = new List<PrizeInfo>();
    /// <summary>
    /// Stops SetShow from starting a second Show while a prize is displayed; it stays true until
    /// Show finds the queue empty or OnClickSure runs with no entries left.
    /// </summary>
    bool isShow;

    void Awake()
    {
        goldText = transform.Find("goldText").GetComponent<Text>();
        quan = transform.Find("quan").gameObject;
        transform.Find("button").GetComponent<Button>().onClick.AddListener(OnClickSure);
    }

    void OnEnable()
    {
        quan.gameObject.SetActive(true);
    }


    void Show()
    {
        isShow = true;
        SoundManager.PlaySound("签到得金币",5);
        // The sound plays before this check, so it also plays when the queue is empty.
        if (infos.Count<=0)
        {
            isShow = false;
            return;
        }
        if (!gameObject.activeSelf)
        {
            GetPrizeController.ShowView(true);
        }
        // Only the first entry is handled per call and it is removed at the end, so each entry is
        // credited once; an entry of an unknown type is removed without any credit.
        PrizeInfo info = infos[0];
        switch (info.type)
        {
            case 0:
                goldText.text = MyText.SetYellow("金币×" + info.count.ToString());
                GameManager.user.gold += info.count;
                break;
            case 1:
                goldText.text = MyText.SetBlue("钻石×" + info.count.ToString());
                GameManager.user.card+= (int)info.count;
                break;
            case 2:
                goldText.text = MyText.SetOrange("元宝×" + info.count.ToString());
                GameManager.user.ingot += info.count;
                break;
            case 3:
                goldText.text = MyText.SetRedShall("红包×" + info.count.ToString());
                GameManager.user.redChip+= (int)info.count;
                break;
            case 11:
                goldText.text = MyText.SetYellow("代理币×" + info.count.ToString());
                GameManager.user.managerGold+= info.count;
                break;
            case 99:
                goldText.text = MyText.SetRedShall("VIP×" + info.count.ToString());
                // Any count sets the same flag; the count is only shown in the text.
                GameManager.user.isVIP = 1;
                break;
            default:
                break;
        }

        // Only room types 0 and 1 refresh a gold display here.
        switch (RoomInfo.type)
        {
            case 0:
                HallController.UI.UpdateSelf(false);
                if (ShopController.UI!=null)
                {
                    ShopController.UI.UpdateGold();
                }
                
                break;
            case 1:
                CHGameController.UI.UpdateUserGold();
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            default:
                break;
        }
        infos.RemoveAt(0);

    }

    public void SetShow(List<PrizeInfo> infos)
    {
        // Keeps the caller's list itself, so the later RemoveAt calls shrink that list, and any
        // entries queued before are dropped.
        this.infos = infos;
        if (!isShow)
        {
            Show();
        }
        
    }

    public void SetShow(PrizeInfo info)
    {
        infos.Add(info);
        if (!isShow)
        {
            Show();
        }
    }

    

    /// <summary>
    /// With two entries queued, the first is on screen and one remains, so Show runs again after
    /// 0.3 seconds and reopens the hidden view through ShowView.
    /// </summary>
    public void OnClickSure()
    {
        if (infos.Count > 0)
        {
            CommonController.UI.DelayDo(0.3f, () =>
             {
                 Show();
             });
        }
        else
        {
            isShow = false;
        }
        // The count has not changed since the check above, so this matches the branch that cleared
        // isShow.
        if (infos.Count==0)
        {
            if (RoomInfo.type==7)
            {
                // Offers an extra round when the player's current round is exactly one below
                // maxRound.
                if (StockGameController.UI.maxRound-StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.nowRound==1)
                {
                    StockGameController.UI.ShowAddRound();
                }
            }
            if (RoomInfo.type == 99)
            {
                RedSnatchController.UI.ReqRedCount();
            }
        }

        HideWindow();
    }
 
}
