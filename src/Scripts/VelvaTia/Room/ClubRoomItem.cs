/*
 * One room entry in the club room list. UpDateUI caches the room's number, game type, payment mode
 * and round count from a ClubRoomInfo, labels them, and shows one head image per seated player.
 * Clicking any head tries to join, checking the player's cards unless the club pays, and the close
 * button asks the server to close the room when the club window's member position allows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClubRoomItem : MonoBehaviour
{
    public Transform headgrid;
    public Text gametypeText;
    public Text countText;
    public Text payText;
    public Button closebt;

    public List<RawImage> heads = new List<RawImage>();

    public RoomBaseInfo rinfo;
    public int roomId;
    public int gameType;
    public int eachgive;
    public int jushu;
    public int needcard;
    public List<PlayerConstInfo> clubroomplayers = new List<PlayerConstInfo>();
    /// <summary>
    /// Looks up children only on the first call, keyed on headgrid being null, so listeners are
    /// added once even though UpDateUI runs this every time.
    /// </summary>
    private void FindChild()
    {
        if (headgrid == null)
        {
            headgrid = transform.Find("grid");
            var siFind = transform.Find("infogrid");
            gametypeText = siFind.Find("gametype").GetComponent<Text>();
            countText = siFind.Find("count").GetComponent<Text>();
            payText = siFind.Find("paytype").GetComponent<Text>();
            closebt = transform.Find("close").GetComponent<Button>();
            closebt.onClick.AddListener(ReqCloseRoom);

            for (int i = 0; i < headgrid.childCount; i++)
            {
                // Each head slot is the first child of a grid child, and every slot's button joins
                // the room, whichever seat is clicked.
                heads.Add(headgrid.GetChild(i).GetChild(0).GetComponent<RawImage>());
                heads[i].GetComponent<Button>().onClick.AddListener(PlayerDown);
            }
        }
    }

    public void UpDateUI(ClubRoomInfo info)
    {
        FindChild();

        rinfo = info.roomInfo;
        clubroomplayers = info.players;
        roomId = rinfo.roomNum;
        gameType = rinfo.gameType;
        eachgive = rinfo.isEachGive;
        jushu = rinfo.maxRound;
        needcard = 1;
        if (gameType == 5)
        {
            gametypeText.text = "跑得快";
        }
        else if (gameType == 6)
        {
            gametypeText.text = "斗地主";
        }
        else if (gameType == 8)
        {
            gametypeText.text = "四川麻将";
        }
        else
        {
            gametypeText.text = "未知游戏";
        }
        // The played count is always shown as 0, e.g. maxRound 8 gives 0/8局.
        countText.text = "0/" + rinfo.maxRound.ToString() + "局";

        // Values other than 0 and 1 leave the previous label text.
        if (rinfo.isEachGive == 1)
        {
            payText.text = "平摊支付";
        }
        else if (rinfo.isEachGive == 0)
        {
            payText.text = "亲友圈支付";
        }

        // All slots are hidden first so a reused item shows only the current players.
        foreach (var item in heads)
        {
            item.gameObject.SetActive(false);
        }

        for (int i = 0; i < clubroomplayers.Count; i++)
        {
            heads[i].gameObject.SetActive(true);
            var headStr = clubroomplayers[i].headUrl;
            // Strings of five or more characters are treated as a remote head URL with quotes
            // removed; shorter ones name a built-in texture, e.g. "3" loads heads/head3.
            if (headStr.Length >= 5)
            {
                headStr = headStr.Replace("\"", "");
                HeadManager.ins.GetHead(heads[i], headStr);
            }
            else
            {
                heads[i].texture = Resources.Load<Texture>("heads/head" + headStr);
            }
        }
    }

    public void ReqCloseRoom()
    {
        // Only member positions 1 and 2 from the club window may close a room; others get a
        // message and nothing is sent.
        if (ClubController.UI.selfPos == 1 || ClubController.UI.selfPos == 2)
        {
            JSONObject roomjso = new JSONObject();
            roomjso.AddField("clubid", ClubController.UI.clubid);
            roomjso.AddField("roomNum", roomId);
            roomjso.AddField("gameType", gameType);
            MyClient.ins.Send(MsgEnum.ClubCloseRoom, roomjso);
        }
        else
        {
            CommonController.ShowMessage("你没有此权限！", 2f);
        }
    }

    public void PlayerDown()
    {
        // With club payment (0) no card check is made; otherwise the player's cards must reach
        // needcard, which UpDateUI sets to 1.
        if (eachgive == 0)
        {
            ReqJoinRoom();
        }
        else
        {
            if (GameManager.user.card >= needcard)
            {
                ReqJoinRoom();
            }
            else
            {
                CommonController.ShowMessage("您的房卡不足，请充值！", 2f);
            }
        }
    }

    public void ReqJoinRoom()
    {
        JSONObject roomjso = new JSONObject();
        roomjso.AddField("clubid", ClubController.UI.clubid);
        roomjso.AddField("roomNum", roomId);
        roomjso.AddField("gameType", gameType);
        MyClient.ins.Send(MsgEnum.ClubJoinRoom, roomjso);
    }
}
