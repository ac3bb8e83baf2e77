/*
 * Runs the banker-application panel: it switches the apply and cancel buttons by whether the local
 * user is the current banker, their gold, and two pending-request flags, and sends become-banker
 * or cancel requests to the server. Server replies feed ResBankerList, which rebuilds the banker
 * list and limit text, while the other two handlers show the reply as a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GzchBankerListUI : WindowBase
{
    public Text xianzhi;

    public MyToggle zidongzhuang;

    public Button applyIs;

    public Button applyIs1;

    public Button applyNot;

    public Button applyNot1;

    public int zd;

    /// <summary>
    /// Set to 1 once a become-banker request is sent; IsBanker resets it to 0 after the user
    /// becomes banker.
    /// </summary>
    public int applys;

    /// <summary>
    /// Set to 1 once a cancel request is sent; IsBanker resets it to 0 when the user is no longer
    /// banker.
    /// </summary>
    public int applyx;

    public Transform grid;

    public PpcBankerListItem item;

    void OnEnable()
    {
    }

    public void IsBanker()
    {

        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            applys = 0;
            applyIs.gameObject.SetActive(false);
            applyIs1.gameObject.SetActive(false);
            applyNot.gameObject.SetActive(applyx == 0);
            applyNot1.gameObject.SetActive(applyx == 1);
            xianzhi.gameObject.SetActive(false);
        }
        else
        {
            applyx = 0;
            // With gold 4e10, applyIs hides while applyIs1 and the limit text show; the active
            // button also appears while a request is pending.
            applyIs.gameObject.SetActive(GameManager.user.gold >= 5e10 && applys == 0);
            applyIs1.gameObject.SetActive(GameManager.user.gold < 5e10 || applys == 1);
            applyNot.gameObject.SetActive(false);
            applyNot1.gameObject.SetActive(false);
            xianzhi.gameObject.SetActive(GameManager.user.gold < 5e10);
        }
    }

    public void IsZidong()
    {
        if (zidongzhuang.isOn)
        {
            zd = 1;
        }
        else
        {
            zd = 0;
        }
    }

    public void ZiDongApply()
    {
        // Auto-apply sends only when not banker, gold is at least 5e10 and no request is pending,
        // so repeated calls send one request.
        if (zd == 1 && RoomInfo.nowBankerUID != GameManager.user.uid)
        {
            if (GameManager.user.gold >= 5e10)
            {
                if (applys == 0)
                {
                    OnClickBeBanker();
                }
            }
        }
    }

    public void OnClickBeBanker()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", GzchGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_GZ_BeBanker, data);
        applys = 1;
        applyIs.gameObject.SetActive(false);
        applyIs1.gameObject.SetActive(true);
    }

    public void OnClickNotBanker()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", GzchGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_GZ_CancelBeBanker, data);
        applyx = 1;
        applyNot.gameObject.SetActive(false);
        applyNot1.gameObject.SetActive(true);
    }

    public void ResBankerList(JSONObject data)
    {
        long maxHold = data.GetInt("maxHold");
        long le = data.GetInt64("leastBeBanker");
        // A "null" list becomes an empty array so the list renders empty.
        if (data.GetString("Bankers")=="null")
        {
            data.SetField("Bankers",new JSONObject("[]"));
        }
        GetRoomInfo(data.GetField("Bankers"));
        // Integer division: 50000000 gives "5000w".
        string maxShj = (le / 10000).ToString() + "w";
        string maxGold = maxHold.ToString();
        maxShj = MyText.SetColor("FF6A00FF", maxShj);
        maxGold = MyText.SetColor("FF6A00FF", maxGold);
        xianzhi.text = "上庄金币至少" + maxShj + "，最多连庄" + maxGold + "局";
    }
    public void GetRoomInfo(JSONObject data)
    {
        PpcBankerListItem.ShowList(grid, item, data);
    }

    public void ResBeBanker(JSONObject data)
    {
        CommonController.ShowMessage(data.ToString(), 2);
    }
    public void ResCancelBanker(JSONObject data)
    {
        CommonController.ShowMessage(data.ToString(), 2);
    }
}
