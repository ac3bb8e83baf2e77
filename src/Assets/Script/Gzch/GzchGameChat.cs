/*
 * Runs the room's chat panel and player list. Server data enters through ResPlayerList,
 * ResPlayerJoinOrLeave and ResSpeak, which fill pooled player and chat rows, update the player
 * count, then relayout each grid and scroll it when its content is taller than the parent. The
 * uids list, seeded with 0, feeds the recipient dropdown. ChooseName sets targetuid and chatname,
 * which ReqSpeak sends along with the input text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GzchGameChat : MonoBehaviour
{
    public Transform playergrid;
    public Transform chatgrid;
    public Transform namegrid;
    public RawImage head;
    public Text nameText;
    public Text playercountText;
    public Text chatnameText;
    public InputField qianming;
    public InputField chatinput;

    public List<GzchGamePlayerItem> playeritems = new List<GzchGamePlayerItem>();
    public List<GzchChatItem> chatitems = new List<GzchChatItem>();
    public List<GzchChatNameItem> nameitems = new List<GzchChatNameItem>();
    public List<long> uids = new List<long>();

    public GzchGamePlayerItem item;
    public GzchChatItem item1;
    public GzchChatNameItem item2;
    public Image dengji;
    public GameObject nameobj;
    public long targetuid;
    public string chatname;
    public int nowplayerCount = 0;

    // Use this for initialization
    public void Start()
    {
        // 0 is the recipient id that ChooseName maps to a fixed label instead of a player, and it
        // is seeded so the dropdown always lists it first.
        targetuid = 0;
        uids.Add(0);
    }

    public void HideAllBg(long uid)
    {
        nameobj.gameObject.SetActive(false);
        ChooseName(uid);

        // Find returns 0 when the uid is absent, so a non-zero result means the uid is already
        // listed and no duplicate is added.
        long d = uids.Find((long go) => { return go == uid; });
        if (d != 0)
        {
            return;
        }
        uids.Add(uid);
    }

    /// <summary>
    /// A non-zero uid is matched against playeritems, including hidden pooled rows that still hold
    /// an old uid. If no row matches, the recipient falls back to 0; that recursion ends because
    /// the 0 branch does no lookup.
    /// </summary>
    public void ChooseName(long uid)
    {
        targetuid = uid;
        if (targetuid == 0)
        {
            chatname = "所有人";
            chatnameText.text = chatname;
        }
        else
        {
            GzchGamePlayerItem p = playeritems.Find((GzchGamePlayerItem go) => { return go.uid == uid; });
            if (p == null)
            {
                ChooseName(0);
                return;
            }
            chatname = p.nickname;
            chatnameText.text = chatname;
        }
        nameobj.gameObject.SetActive(false);
    }

    public void ResPlayerList(JSONObject data)
    {
        List<UserConstInfo> infos = data.GetField("players").DeserializeObject<List<UserConstInfo>>();
        // An empty list returns early and leaves the count and rows as they were. Otherwise one
        // pooled row is filled per player.
        if (infos.Count == 0)
        {
            return;
        }
        nowplayerCount = infos.Count;
        ShowPlayerCount();
        foreach (UserConstInfo item in infos)
        {
            GetPlayerItem().UpdateUI(item);
        }
        playergrid.GetComponent<MY.MyGrideUpdate>().RePostion();
        Vector2 chunk = playergrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 pan = playergrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (chunk.y * playergrid.localScale.y > pan.y)
        {
            // Scroll example: content 800 high at scale 1 in a 500-high parent gives y = 800 − 250
            // = 550. The position is set only when the content overflows.
            playergrid.transform.localPosition = new Vector3(0, (chunk.y * playergrid.localScale.y - pan.y / 2));
        }

    }

    public void ResPlayerJoinOrLeave(JSONObject data)
    {
        PlayerJoinOrLeaveNotice info = data.DeserializeObject<PlayerJoinOrLeaveNotice>();
        if (info.type == (int)EnterOrLeave.离开)
        {
            // A leaving player's row is hidden, not destroyed, so GetPlayerItem can reuse it for
            // the next player.
            GzchGamePlayerItem i = playeritems.Find((GzchGamePlayerItem go) => { return go.uid == info.user.uid; });
            i.gameObject.SetActive(false);
            nowplayerCount--;
            ShowPlayerCount();
        }
        if (info.type == (int)EnterOrLeave.进入)
        {
            // The local user's own join returns before any count change, row, relayout or chat
            // line.
            if (info.user.uid == GameManager.user.uid)
            {
                return;
            }
            nowplayerCount++;
            ShowPlayerCount();
            GzchGamePlayerItem i = GetPlayerItem();
            i.UpdateUI(info.user);
        }
        playergrid.GetComponent<MY.MyGrideUpdate>().RePostion();
        Vector2 chunk = playergrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 pan = playergrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (chunk.y * playergrid.localScale.y > pan.y)
        {
            playergrid.transform.localPosition = new Vector3(0, (chunk.y * playergrid.localScale.y - pan.y / 2));
        }

        // Both joins and leaves of other players post a line to the chat grid.
        GzchChatItem chat = GetChatItem();
        chat.JoinOrLeave(info);
        chatgrid.GetComponent<MY.MyGrideUpdate>().RePostion();
        Vector2 chunkc = chatgrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 panc = chatgrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (chunkc.y * chatgrid.localScale.y > panc.y)
        {
            chatgrid.transform.localPosition = new Vector3(0, (chunkc.y * chatgrid.localScale.y - panc.y / 2));
        }
    }

    public void ResSpeak(JSONObject data)
    {
        SpeakInfo info = data.DeserializeObject<SpeakInfo>();
        GzchChatItem chat = GetChatItem();
        chat.UpdateUI(info);
        chatgrid.GetComponent<MY.MyGrideUpdate>().RePostion();
        Vector2 chunk = chatgrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 pan = chatgrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (chunk.y * chatgrid.localScale.y > pan.y)
        {
            chatgrid.transform.localPosition = new Vector3(0, (chunk.y * chatgrid.localScale.y - pan.y / 2));
        }
    }

    public void ShowPlayerCount()
    {
        playercountText.text = nowplayerCount.ToString() + "人正在游戏中...";
    }

    GzchGamePlayerItem GetPlayerItem()
    {
        // Reuses the first inactive row, or else instantiates the template under playergrid. The
        // result is always active, and a reused row keeps its old data until UpdateUI runs.
        GzchGamePlayerItem go = playeritems.Find((GzchGamePlayerItem go) => { return !go.gameObject.activeSelf; });
        if (go == null)
        {
            go = Instantiate(item);
            go.transform.SetParent(playergrid);
            go.transform.localScale = Vector3.one;
            playeritems.Add(go);
        }
        go.gameObject.SetActive(true);
        return go;
    }

    GzchChatItem GetChatItem()
    {
        GzchChatItem go = chatitems.Find((GzchChatItem go) => { return !go.gameObject.activeSelf; });
        if (go == null)
        {
            go = Instantiate(item1);
            go.transform.SetParent(chatgrid);
            go.transform.localScale = Vector3.one;
            chatitems.Add(go);
        }
        go.gameObject.SetActive(true);
        return go;
    }

    GzchChatNameItem GetNameItem()
    {
        GzchChatNameItem go = nameitems.Find((GzchChatNameItem go) => { return !go.gameObject.activeSelf; });
        if (go == null)
        {
            go = Instantiate(item2);
            go.transform.SetParent(namegrid);
            go.transform.localScale = Vector3.one;
            nameitems.Add(go);
        }
        go.gameObject.SetActive(true);
        return go;
    }

    public void OnClickChooseName()
    {
        // The button toggles the dropdown. On open, all name rows are hidden, then one row is
        // filled per uid in list order, so the list is rebuilt each time.
        if (nameobj.gameObject.activeSelf)
        {
            nameobj.gameObject.SetActive(false);
            return;
        }
        nameobj.gameObject.SetActive(true);
        foreach (GzchChatNameItem item in nameitems)
        {
            item.gameObject.SetActive(false);
        }
        foreach (long item in uids)
        {
            GzchChatNameItem gg = GetNameItem();
            gg.UpdateUI(item);
        }
        namegrid.GetComponent<MY.MyGrideUpdate>().RePostion();
    }

    public void ReqSpeak()
    {
        // Empty input is rejected with a message, and nothing is sent.
        if (string.IsNullOrEmpty(chatinput.text))
        {
            CommonController.ShowMessage("当前发送内容为空！", 2);
            return;
        }

        // The recipient fields come from the last ChooseName call. No chat line is added here;
        // lines appear only when ResSpeak receives one.
        SpeakInfo info = new SpeakInfo();
        info.nickName = GameManager.user.nickName;
        info.uid = GameManager.user.uid;
        info.tUID = targetuid;
        info.targetName = chatname;
        info.content = chatinput.text;
        info.type = 0;
        MyClient.ins.Send(MsgEnum.CH_GZ_PlayerSpeak, info);
        chatinput.text = "";
    }

}
