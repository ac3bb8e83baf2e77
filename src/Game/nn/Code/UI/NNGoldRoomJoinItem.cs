/*
 * Fills one room-entry tile from a JSON room description and, when clicked, asks the owning
 * NNGoldRoomJoinUI to send a join request for that tile's base score. UpdateInfo must run before
 * OnClick, because it stores the parent UI and the difen that the request sends.
 */
using UnityEngine;
using UnityEngine.UI;

public class NNGoldRoomJoinItem : MonoBehaviour
{
    public Text title;
    public Text difenText;
    public Text use;
    public Text playerCount;

    int minGold;
    int maxGold;
    int difen;

    NNGoldRoomJoinUI baseUI;

    public void UpdateInfo(JSONObject data, NNGoldRoomJoinUI baseUI)
    {
        this.baseUI = baseUI;
        difenText.text = "底分：" + data.GetString("difen").SetBlue();
        difen = data.GetInt("difen");
        // Only the difen values 100, 500, 2000 and 10000 set a title and a background sprite
        // (nn/joinsprite/1 to 4); any other value leaves the title and sprite the tile already
        // had.
        if (difen == 100)
        {
            title.text = "初级场";
            GetComponent<Image>().sprite = Resources.Load<Sprite>("nn/joinsprite/" + 1);
        }
        if (difen == 500)
        {
            title.text = "中级场";
            GetComponent<Image>().sprite = Resources.Load<Sprite>("nn/joinsprite/" + 2);
        }
        if (difen == 2000)
        {
            title.text = "高级场";
            GetComponent<Image>().sprite = Resources.Load<Sprite>("nn/joinsprite/" + 3);
        }
        if (difen == 10000)
        {
            title.text = "大师场";
            GetComponent<Image>().sprite = Resources.Load<Sprite>("nn/joinsprite/" + 4);
        }
        minGold = data.GetInt("minGold");
        maxGold = data.GetInt("maxGold");
        use.text = minGold.ToString() + "金币";
        playerCount.text = "在线人数：" + data.GetString("playerCount").SetBlue() + "人";
    }

    public void OnClick()
    {
        // Room type 0 sends the gold join message and type 2 sends the ingot one; with any other
        // room type a click does nothing.
        if(NNScenarioSelectionController.UI.roomtype == 0)
        {
            baseUI.ReqJoinRoom(NNScenarioSelectionController.UI.roomtype, difen);
        }
        if (NNScenarioSelectionController.UI.roomtype == 2)
        {
            baseUI.ReqIngotJoinRoom(NNScenarioSelectionController.UI.roomtype, difen);
        }
    }
}
