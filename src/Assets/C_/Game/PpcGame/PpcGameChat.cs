/*
 * Runs the in-game social panel. It shows the local user's name, avatar and level badge, and
 * toggles sound. It also keeps pooled rows for players, chat lines and chat-target names. Server
 * data arrives through ResPlayerList, ResPlayerJoinOrLeave and ResSpeak. Each of these reuses or
 * clones pooled items, then re-lays out its grid and pins the content when it grows taller than
 * its viewport. The chat target is chosen through HideAllBg or ChooseName, and ReqSpeak sends the
 * input to that target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class PpcGameChat : MonoBehaviour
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

    public PpcGamePlayerItem item;

    public PpcChatItem item1;

    public PpcChatNameItem item2;

    public Image dengji;

    public GameObject nameobj;

    public GameObject soundkai;

    public GameObject soundguan;

    /// <summary>
    /// Chat target uid, where 0 stands for everyone.
    /// </summary>
    public long targetuid;

    public string chatname;

    public int nowplayerCount;

    public List<PpcGamePlayerItem> playeritems = new List<PpcGamePlayerItem>();

    public List<PpcChatItem> chatitems = new List<PpcChatItem>();
    public List<PpcChatNameItem> nameitems = new List<PpcChatNameItem>();

    /// <summary>
    /// Uids offered in the name picker; Start seeds 0, and HideAllBg appends each newly chosen
    /// player.
    /// </summary>
    public List<long> uids = new List<long>();

    public int numCount;

    /// <summary>
    /// Sound state, where 0 means muted and a value above 0 means on; the mute icon soundkai
    /// follows it.
    /// </summary>
    float sound;
    public void Start()
    {
        nameText.text = GameManager.user.nickName;
        string urll = GameManager.user.headUrl;
        // A URL of five or more characters is loaded through HeadManager after its double quotes
        // are stripped. A shorter value is a local index, for example "3" loads "heads/head3".
        if (urll.Length >= 5)
        {
            urll = urll.Replace("\"", "");
            HeadManager.ins.GetHead(head, urll);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + urll);
        }

        // With no saved "Sound" key, the field's default of 0 is used, so the panel starts with
        // the mute icon shown.
        sound = PlayerPrefs.GetFloat("Sound", sound);

        if (sound == 0)
        {
            soundkai.gameObject.SetActive(true);
        }
        if (sound > 0)
        {
            soundkai.gameObject.SetActive(false);
        }

        // The level is clamped to 1 to 39 for the badge: level 0 uses "ppc/pos/1", level 50 uses
        // "ppc/pos/39", and level 12 uses "ppc/pos/12".
        if (GameManager.user.lv <= 1)
        {
            dengji.sprite = Resources.Load<Sprite>("ppc/pos/" + 1);
        }
        else if (GameManager.user.lv >= 39)
        {
            dengji.sprite = Resources.Load<Sprite>("ppc/pos/" + 39);
        }
        else
        {
            dengji.sprite = Resources.Load<Sprite>("ppc/pos/" + GameManager.user.lv);
        }

        targetuid = 0;
        uids.Add(0);
    }

    /// <summary>
    /// Picking a player clears every row highlight, closes the name picker and makes that player
    /// the chat target, then remembers the uid for the picker.
    /// </summary>
    public void HideAllBg(long uid)
    {
        foreach (var item in playeritems)
        {
            item.bg.gameObject.SetActive(false);
        }

        nameobj.gameObject.SetActive(false);

        ChooseName(uid);

        // Find returns 0 when nothing matches, so a nonzero uid that is already listed returns
        // here and is not added twice.
        if (uids.Find((long go) => { return go == uid; }) != 0)
        {
            return;
        }

        uids.Add(uid);
    }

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
            // If no row carries the uid, the target falls back to everyone by calling this method
            // again with 0.
            PpcGamePlayerItem p = playeritems.Find((PpcGamePlayerItem go) => { return go.uid == uid; });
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
        List<UserConstInfo> us = (List<UserConstInfo>)data.GetField("players").DeserializeObject<List<UserConstInfo>>();

        // An empty list returns before the count or rows change.
        if (us.Count == 0)
        {
            return;
        }

        nowplayerCount = us.Count;

        ShowPlayerCount();

        foreach (var item in us)
        {
            GetPlayerItem().UpdateUI(item);
        }

        playergrid.GetComponent<MyGrideUpdate>().RePostion(true);

        Vector2 size = playergrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 size2 = playergrid.parent.GetComponent<RectTransform>().sizeDelta;

        // Pins tall content: a scaled height of 800 in a 400-high viewport puts the grid at y =
        // 800 - 200 = 600.
        if (size.y * playergrid.localScale.y > size2.y)
        {
            playergrid.transform.localPosition = new Vector3(0, size.y * playergrid.localScale.y - size2.y / 2);
        }
    }

    public void ResPlayerJoinOrLeave(JSONObject data)
    {
        PlayerJoinOrLeaveNotice pj = (PlayerJoinOrLeaveNotice)data.DeserializeObject<PlayerJoinOrLeaveNotice>();

        // Type 0 is a leave, which hides that player's row and lowers the count. Type 1 is a join.
        if (pj.type == 0)
        {
            (playeritems.Find((PpcGamePlayerItem go) => { return go.uid == pj.user.uid; })).gameObject.SetActive(false);

            nowplayerCount--;
            ShowPlayerCount();
        }

        if (pj.type == 1)
        {
            // The local user's own join is ignored, and it returns before any relayout or chat
            // line.
            if (pj.user.uid == GameManager.user.uid)
            {
                return;
            }

            nowplayerCount++;
            ShowPlayerCount();

            GetPlayerItem().UpdateUI(pj.user);
        }

        playergrid.GetComponent<MyGrideUpdate>().RePostion(true);

        Vector2 size = playergrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 size2 = playergrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (size.y * playergrid.localScale.y > size2.y)
        {
            playergrid.transform.localPosition = new Vector3(0, size.y * playergrid.localScale.y - size2.y / 2);
        }

        // Every leave, and every join by another player, also adds a line to the chat grid.
        GetChatItem().JoinOrLeave(pj);

        chatgrid.GetComponent<MyGrideUpdate>().RePostion(true);

        Vector2 size3 = chatgrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 size4 = chatgrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (size3.y * chatgrid.localScale.y > size4.y)
        {
            chatgrid.transform.localPosition = new Vector3(0, size3.y * chatgrid.localScale.y - size4.y / 2);
        }
    }

    public void ResSpeak(JSONObject data)
    {
        SpeakInfo msg = (SpeakInfo)data.DeserializeObject<SpeakInfo>();

        GetChatItem().UpdateUI(msg);

        chatgrid.GetComponent<MyGrideUpdate>().RePostion(true);

        Vector2 size3 = chatgrid.GetComponent<RectTransform>().sizeDelta;
        Vector2 size4 = chatgrid.parent.GetComponent<RectTransform>().sizeDelta;

        if (size3.y * chatgrid.localScale.y > size4.y)
        {
            chatgrid.transform.localPosition = new Vector3(0, size3.y * chatgrid.localScale.y - size4.y / 2);
        }
    }

    public void ShowPlayerCount()
    {
        playercountText.text = nowplayerCount.ToString() + "人正在游戏中...";
    }

    /// <summary>
    /// Pool pattern shared by the three getters: reuse the first inactive item, or clone the
    /// template under its grid at unit scale, and then activate it.
    /// </summary>
    PpcGamePlayerItem GetPlayerItem()
    {
        PpcGamePlayerItem v = playeritems.Find((PpcGamePlayerItem go) =>
        {
            return !go.gameObject.activeSelf;
        });

        if (v == null)
        {
            v = GameObject.Instantiate(item);
            v.transform.SetParent(playergrid);
            v.transform.localScale = Vector3.one;

            playeritems.Add(v);
        }

        v.gameObject.SetActive(true);

        return v;
    }

    PpcChatItem GetChatItem()
    {
        PpcChatItem v = chatitems.Find((PpcChatItem go) =>
        {
            return !go.gameObject.activeSelf;
        });

        if (v == null)
        {
            v = GameObject.Instantiate(item1);
            v.transform.SetParent(chatgrid);
            v.transform.localScale = Vector3.one;

            chatitems.Add(v);
        }

        v.gameObject.SetActive(true);

        return v;
    }

    PpcChatNameItem GetNameItem()
    {
        PpcChatNameItem v = nameitems.Find((PpcChatNameItem go) =>
        {
            return !go.gameObject.activeSelf;
        });

        if (v == null)
        {
            v = GameObject.Instantiate(item2);
            v.transform.SetParent(namegrid);
            v.transform.localScale = Vector3.one;

            nameitems.Add(v);
        }

        v.gameObject.SetActive(true);

        return v;
    }

    /// <summary>
    /// Switches between muted (0) and full volume (1) for both sound and music, and updates the
    /// mute icon to match.
    /// </summary>
    public void OpenSound()
    {
        if (sound == 0)
        {
            SoundManager.SetSound(1f);
            SoundManager.SetMusic(1f);
            soundkai.gameObject.SetActive(false);
            sound = 1;
        }
        else
        {
            if (sound > 0)
            {
                SoundManager.SetSound(0f);
                SoundManager.SetMusic(0f);
                soundkai.gameObject.SetActive(true);
                sound = 0;
            }
        }
    }
    public void OnClickChooseName()
    {
        if (nameobj.gameObject.activeSelf)
        {
            nameobj.gameObject.SetActive(false);
        }
        else
        {
            nameobj.gameObject.SetActive(true);
            foreach (var item in nameitems)
            {
                item.gameObject.SetActive(false);
            }

            foreach (var item in uids)
            {
                GetNameItem().UpdateUI(item);
            }

            namegrid.GetComponent<MyGrideUpdate>().RePostion(true);
        }
    }

    public void ReqSpeak()
    {
        // Empty input shows a message and sends nothing.
        if (string.IsNullOrEmpty(chatinput.text))
        {
            CommonController.ShowMessage("当前发送内容为空！", 2f);
            return;
        }

        SpeakInfo info = new SpeakInfo();

        info.nickName = GameManager.user.nickName;
        info.uid = GameManager.user.uid;
        info.tUID = targetuid;
        info.targetName = chatname;
        info.content = chatinput.text;
        // The message carries the current targetuid and chatname, so the chat target that was last
        // chosen decides who receives it. The input is cleared once the message is sent.
        info.type = 0;
        MyClient.ins.Send(MsgEnum.CH_PPC_Speak, info);

        chatinput.text = "";
    }
}
