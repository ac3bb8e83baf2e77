/*
 * Drives the referrer binding window. ReqBind sends a five-character invite code, ResBindInfo
 * shows the current referrer and the prize text, and ResBind passes the received prizes to the
 * prize window. Awake looks up the controls by child name, which replaces any values assigned to
 * the public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BindUI : WindowBase  {
    public Text get;
    public Text info;
    public InputField yqm;



    void Awake()
    {
        FindGetChild();
    }

    private void FindGetChild()
    {
        get = transform.Find("get").GetComponent<Text>();
        info = transform.Find("info").GetComponent<Text>();
        yqm = transform.Find("InputField").GetComponent<InputField>();
        transform.Find("bg").Find("back").GetComponent<Button>().onClick.AddListener(HideWindow);
        transform.Find("bind").GetComponent<Button>().onClick.AddListener(ReqBind);
    }
    /// <summary>
    /// 请求绑定
    /// </summary>
    public void ReqBind()
    {
        // Only the length is checked; any five characters are sent as bindUID.
        if (yqm.text.Length !=5)
        {
            CommonController.ShowMessage("请输入5位邀请码",2);
            return;
        }
        // The waiting indicator stays up until ResBind or ResBindInfo hides it.
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        data.AddField("bindUID", yqm.text);
        MyClient.ins.Send(MsgEnum.Bind, data);
    }
    /// <summary>
    /// 请求绑定信息
    /// </summary>
    public void ResBindInfo(JSONObject data)
    {
        CommonController.ShowLog(false);
        BindInfo info = data.DeserializeObject<BindInfo>();
        // A belong of zero or less means no referrer is bound.
        if (info.belong<=0)
        {
            this.info.text = "您还没有绑定推荐人，请绑定推荐人获取奖励！";
        }
        if (info.belong>0)
        {
            this.info.text = "您当前绑定的推荐人："+info.belong;
        }
        string str = "";
        // Each prize adds its text plus the " 和 " joiner; unknown types add nothing.
        foreach (var item in info.bindPrize)
        {
            switch (item.type)
            {

                case (int)PrizeType.Money:
                     str += MyText.SetOrange(item.count + " 金币") + " 和 ";
                    break;
                case (int)PrizeType.YuanBao:
                    str += MyText.SetOrange(item.count + " 元宝") + " 和 ";
                        break;
                case (int)PrizeType.RedBag:
                    // RedBag counts are divided by 100 for display, so 250 shows as 2.5.
                    str += MyText.SetRed((item.count/100d)+"元 现金红包") + " 和 ";
                    break;
                default:
                    break;
            }
        }
        // Removes the three-character joiner left after the last prize; with no prizes, str stays
        // empty.
        if (str.EndsWith(" 和 "))
        {
            str = str.Remove(str.Length - 3, 3);
        }
        get.text = str;
    }
    public void ResBind(JSONObject data)
    {
        CommonController.ShowLog(false);
        BindInfo info = data.DeserializeObject<BindInfo>();
        // The reply's bindPrize list goes to the prize window, and the referrer id replaces the
        // info text.
        GetPrizeController.ShowView(true);
        GetPrizeController.UI.SetShow(info.bindPrize);
        this.info.text = "您当前绑定的推荐人："+MyText.SetBlue(info.belong.ToString());
    }
   
}
