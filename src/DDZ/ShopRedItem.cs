/*
 * Red-packet shop tile whose behaviour depends on type, which must be set before Awake runs. Type
 * 1 picks a withdrawal amount, and type 2 exchanges red-packet fragments for ingots after a
 * confirmation popup. Type 3 only shows its labels, since OnClick ignores it. Both actions first
 * check GameManager.user.redChip against cost.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商城红包
/// </summary>
public class ShopRedItem : MonoBehaviour
{

    public Text rmbText;
    public Text goldText;
    public Text costText;

    public int cost;
    /// <summary>
    /// type 1   提现
    /// type 2   兑换金币
    /// type 3 入场
    /// </summary>
    public int type;
    private void Awake()
    {
        // Only the exchange tile has a bonus label; other types leave goldText null, and OnEnable
        // touches it only for type 2.
        if (type == 2)
            goldText = transform.Find("zengsong").Find("zengsong").GetComponent<Text>();
        rmbText = transform.Find("jiage").Find("jiage").GetComponent<Text>();
        costText = transform.Find("Button").Find("cost").GetComponent<Text>();

        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnEnable()
    {
        costText.text = cost.ToString();
        if (type == 1)
        {
            // With cost 500 this label reads "5元"; for type 2 the same cost shows 50000 in both
            // labels.
            rmbText.text = (cost / 100.0f).ToString() + "元"; ;
        }
        else if (type == 2)
        {
            goldText.text = (cost * 100).ToString();
            rmbText.text = (cost * 100).ToString();
        }
    }

    public void OnClick()
    {
        if (type == 1)
            OnClickTX();
        else if (type == 2)
            OnClickDH();
    }
    public void OnClickTX()
    {
        if (GameManager.user.redChip < cost)
        {
            CommonController.ShowMessage("您当前红包碎片不足" + cost.ToString() + "，请核对后再兑换！");
            return;
        }
        // Only records the chosen amount; ShopUI.ReqTixian later sends it as "rmb".
        ShopController.UI.txcost = cost;
    }
    public void OnClickDH()
    {
        if (GameManager.user.redChip < cost)
        {
            CommonController.ShowMessage("您当前红包碎片不足" + cost.ToString() + "，请核对后再兑换！");
            return;
        }

        CommonController.ShowPopUp("是否确认兑换 " + MyText.SetYellow((cost * 100).ToString() + " 元宝"), ReqDuiHuan);
    }
    /// <summary>
    /// 发送兑换请求
    /// </summary>
    public void ReqDuiHuan()
    {
        CommonController.ShowLog(true);
        ShopByInfo info = new ShopByInfo();
        info.thingType = 2;
        // Requests cost * 100, so cost 5 asks for 500; ShopUI.ResShopBuy handles the reply under
        // thingType 2.
        info.count = cost * 100;
        MyClient.ins.Send<ShopByInfo>(MsgEnum.ShopBy, info);
    }

    public static long GetTimeStamp(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (bflag)
            ret = Convert.ToInt64(ts.TotalSeconds);
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }
}
