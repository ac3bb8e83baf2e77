/*
 * Fills one room-tier entry from a JSON room record and, when clicked, asks the owning join panel
 * to enter that tier. UpdateInfo must run before OnClick, because it stores the panel and the base
 * score that the click sends.
 */
using UnityEngine;
using UnityEngine.UI;
using MY;

// 一个场次的初始化
public class PDKGoldRoomJoinItem : MonoBehaviour {

    public Text title;
    public Text difenText;
    public Text use;
    public Text playerCount;

    private int minGold;
    private int maxGold;
    private int difen;

    private PDKGoldRoomJoinUI baseUI;

    public void UpdateInfo(JSONObject data,PDKGoldRoomJoinUI baseUI) {
        this.baseUI = baseUI;

        difenText.text = "底分：" + MyText.SetBlue(data.GetString("difen"));
        difen = data.GetInt("difen");
        // Only these four base scores get a tier title, and any other value leaves the title text
        // as it was.
        if (difen == 100)
        {
            title.text = "初级场";
        }
        if (difen == 500)
        {
            title.text = "中级场";
        }
        if (difen == 2000)
        {
            title.text = "高级场";
        }
        if (difen == 10000)
        {
            title.text = "大师场";
        }

        minGold = data.GetInt("minGold");
        maxGold = data.GetInt("maxGold");
         use.text = "入场金额：" + minGold;
        playerCount.text = "在线人数："+ MyText.SetBlue(data.GetString("playerCount")) + "人";
    }

    public void OnClick() {
        // Room type 0 sends a gold-room join and room type 2 sends an ingot-room join. Any other
        // room type sends nothing.
        if (PDKScenarioSelectionController.UI.roomtype == 0)
        {
            baseUI.ReqJoinRoom(PDKScenarioSelectionController.UI.roomtype, difen);
        }
        if(PDKScenarioSelectionController.UI.roomtype == 2)
        {
            baseUI.ReqIngotJoinRoom(PDKScenarioSelectionController.UI.roomtype, difen);
        }
    }

}
