/*
 * Drives one ingot-priced shop item. thingType, cost and day come from the inspector, Awake finds
 * the texts for that type, and OnEnable refreshes them each time the item is shown. A click checks
 * the ingot balance, asks for confirmation, then sends a ShopBy request.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;
public class ShopDaojuItem : MonoBehaviour
{
    public Text goldText;
    public Text costText;
    public Text jipaiqitimeText;

    public int thingType;
    public int cost;
    public int day;

    private void Awake()
    {
        // thingType must be set before Awake, since only type 1 looks up the gift and expiry texts
        // used later.
        if (thingType == 1)
        {
            goldText = transform.Find("zengsong").Find("zengsong").GetComponent<Text>();
            jipaiqitimeText = transform.Find("time").GetComponent<Text>();

        }
        costText = transform.Find("Button").Find("cost").GetComponent<Text>();

        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnEnable()
    {
        costText.text = cost.ToString();
        if (thingType == 1)
        {
            goldText.text = cost.ToString();
        }
        ShowLeftTime();
    }

    public void OnClick()
    {
        if (GameManager.user.ingot < cost)
        {
            CommonController.ShowMessage("您当前元宝不足" + cost.ToString() + "，请充值后购买！", 2);
            return;
        }
        // Only types 1 and 3 get a confirmation popup; other types do nothing after the balance
        // check.
        if (thingType == 1)
            CommonController.ShowPopUp("是否确认购买记牌器(" + day.ToString() + "天)", OnClickBuy, null);
        if (thingType == 3)
            CommonController.ShowPopUp("是否确认购买红包雨入场券(" + day.ToString() + "次)", OnClickBuy, null);
    }

    public void OnClickBuy()
    {
        CommonController.ShowLog(true, false);
        ShopByInfo shopByInfo = new ShopByInfo();
        shopByInfo.uid = GameManager.user.uid;
        shopByInfo.thingType = thingType;
        // day is sent as the count, which the popup text gives as days for type 1 and uses for
        // type 3.
        shopByInfo.count = day;
        MyClient.ins.Send(MsgEnum.ShopBy, shopByInfo);
    }

    //记牌器
    public void ShowLeftTime()
    {
        if (thingType == 1)
        {
            // Convert.ToDateTime parses with the current culture and returns DateTime.MinValue for
            // null, so a past or null expiry shows the not-bought text.
            DateTime jpqtime = Convert.ToDateTime(GameManager.user.jpqTime);
            TimeSpan t1 = DateTime.Now.Subtract(jpqtime);
            if (t1.TotalSeconds > 0)
            {
                jipaiqitimeText.text = "未购买";
            }
            else
            {
                jipaiqitimeText.text = "到期时间：\n" + GameManager.user.jpqTime.Replace("/", "-");
            }
        }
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
