/*
 * Banker window for the Ppc game. The click handlers send list, become-banker and cancel requests
 * tagged with the current roomType. The Res handlers take the server replies and either fill the
 * list grid or show the reply as a message. IsBanker switches which object of each pair is visible
 * based on whether the local user is the current banker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PpcBankerListUI : WindowBase
{
    public GameObject applys;
    public GameObject applyx;
    public Button applyIs;
    public Button applyIs1;
    public Button applyNot;
    public Button applyNot1;

    public Transform grid;
    public PpcBankerListItem item;

  

    private void OnEnable()
    {
      
    }

    /// <summary>
    /// For the banker, applyx, applyIs1 and applyNot are shown; for anyone else the other object of
    /// each pair is shown, so exactly one of each pair is active.
    /// </summary>
    public void IsBanker()
    {
        if (RoomInfo.nowBankerUID == GameManager.user.uid)
        {
            applys.gameObject.SetActive(false);
            applyx.gameObject.SetActive(true);
            applyIs.gameObject.SetActive(false);
            applyIs1.gameObject.SetActive(true);
            applyNot.gameObject.SetActive(true);
            applyNot1.gameObject.SetActive(false);
        }
        else
        {
            applys.gameObject.SetActive(true);
            applyx.gameObject.SetActive(false);
            applyIs.gameObject.SetActive(true);
            applyIs1.gameObject.SetActive(false);
            applyNot.gameObject.SetActive(false);
            applyNot1.gameObject.SetActive(true);
        }


    }

    public void OnClickBankerList()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", PpcGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_PPC_GetBankerList, data);
    }

    public void OnClickBeBanker()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", PpcGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_PPC_BeBanker, data);
    }

    public void OnClickNotBanker()
    {
        JSONObject data = new JSONObject();
        data.AddField("roomType", PpcGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.CH_PPC_CancelBeBanker, data);
    }

    public void ResBankerList(JSONObject data)
    {
        int maxHold = data.GetInt("maxHold");//maxHold - int 最大持有牌数量
        long leastBeBanker = data.GetInt64("leastBeBanker");//leastBeBanker - 最少携带金额

        // A Bankers value that reads as the text null is replaced with an empty array, so
        // GetRoomInfo always receives an array.
        if (data.GetString("Bankers") == "null")
        {
            data.SetField("Bankers", new JSONObject("[]"));
        }
        GetRoomInfo(data.GetField("Bankers"));

        // Integer division shows the amount in units of 10000 with a "w" suffix, e.g. 25000
        // becomes 2w.
        string word = MyText.SetColor("FF6A00FF", (leastBeBanker/10000).ToString() + "w");
        string word1 = MyText.SetColor("FF6A00FF", maxHold.ToString());
    }

    public void GetRoomInfo(JSONObject data)
    {
        PpcBankerListItem.ShowList(grid, item, data);
    }

    public void ResBeBanker(JSONObject data)
    {
        CommonController.ShowMessage(data.ToString(),2);
    }

    public void ResCancelBanker(JSONObject data)
    {
        CommonController.ShowMessage(data.ToString(), 2);
    }
}
