/*
 * Shows one player's seat in the stock game: head, name, gold and vip/offline badges, plus a panel
 * of trade figures. SetPlayer finds the children and stores the PlayerInfo, and it must run first.
 * UpdatePlayer then shows or hides the seat and fills the texts through PlayerData. ResPlayer and
 * SetStart only overwrite numbers in the stored info, so PlayerData has to be called again to show
 * them. Speak routes chat strings by prefix to face animations, sound plus chat text, or a loaded
 * sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StockPlayer : PlayerBase {
    public Button headButton;
    public Image vip;
    public Image diaoxian;
    public Text shizhiText;//市值
    public Text chibiText;//持币
    public Text chicangText;//持仓
    public Text countText;//筹码
    public Text xianjiaText;//现价
    public Text chengbenText;//成本
    public Text zylText;//整仓位
    public Text yingkuiText;//浮动盈亏
    public Text yingliText;//盈亏比

    float allcc;
    float nowcc;

    /// <summary>
    /// Binds the UI by fixed paths under "head" and under "Image/&lt;row&gt;/&lt;column&gt;";
    /// renaming a child in the prefab breaks the matching Find.
    /// </summary>
    private void FindGetChild() {
        head = transform.Find("head").GetComponent<RawImage>();
        vip = head.transform.Find("vip").GetComponent<Image>();
        diaoxian = head.transform.Find("diaoxian").GetComponent<Image>();
        nametext = head.transform.Find("name").GetComponent<Text>();
        goldOrIngot = head.transform.Find("gold").GetComponent<Image>();
        goldOrIngottext = goldOrIngot.transform.Find("gold").GetComponent<Text>();

        headButton = head.GetComponent<Button>();
        headButton.GetComponent<Button>().onClick.AddListener(OnClickHead);

        shizhiText = transform.Find("Image").Find("1").Find("1").GetComponent<Text>();
        chibiText = transform.Find("Image").Find("1").Find("2").GetComponent<Text>();
        chicangText = transform.Find("Image").Find("2").Find("1").GetComponent<Text>();
        countText = transform.Find("Image").Find("2").Find("2").GetComponent<Text>();
        xianjiaText = transform.Find("Image").Find("3").Find("1").GetComponent<Text>();
        chengbenText = transform.Find("Image").Find("3").Find("2").GetComponent<Text>();
        zylText = transform.Find("Image").Find("3").Find("3").GetComponent<Text>();
        yingkuiText = transform.Find("Image").Find("4").Find("1").GetComponent<Text>();
        yingliText = transform.Find("Image").Find("4").Find("2").GetComponent<Text>();
    }

    /// <summary>
    /// Finds the children on every call before storing info, so UpdatePlayer can be used right
    /// after it.
    /// </summary>
    public void SetPlayer(PlayerInfo info) {
        FindGetChild();
        this.info = info;
    }

    public void UpdatePlayer() {
        // An empty seat (null info or uid 0 or below) is hidden, and info is replaced by a blank
        // PlayerInfo so later ResPlayer or SetDissOnline calls still have an object to write into.
        if (info == null || info.uid <= 0) {
            gameObject.SetActive(false);
            this.info = new PlayerInfo();
        } else {
            this.gameObject.SetActive(true);
            nametext.text = info.nickname;
            // Gold below 10,000,000 is shown as is; above that it is shown in units of 10,000 with
            // the suffix "万", so 25,000,000 shows as "2500万".
            if (info.gold < 10000000) {
                goldOrIngottext.text = info.gold.ToString();
            }
            if (info.gold >= 10000000) {
                goldOrIngottext.text = (info.gold / 10000f).ToString() + "万";
            }
            string url = info.headUrl;//头像
            // Strings of 5 or more characters are treated as remote heads with quote marks
            // stripped. Shorter ones name a built-in texture, so "3" loads "heads/head3".
            if (url.Length >= 5) {
                url = url.Replace("\"", "");
                HeadManager.ins.GetHead(head, url);
            } else {
                head.texture = Resources.Load<Texture>("heads/head" + url);
            }
            vip.gameObject.SetActive(info.isVip == 1);

            this.PlayerData();
        }
    }

    /// <summary>
    /// Money and holdings are truncated to whole numbers with an int cast, and prices are rounded
    /// to 2 places. Colour follows sign: green below zero, white at zero, the red style above.
    /// </summary>
    public void PlayerData() {
        shizhiText.text = ((int)info.shizhi).ToString();
        chibiText.text = ((int)info.chibi).ToString();
        chicangText.text = ((int)info.chicang).ToString();
        countText.text = info.nowCount.ToString();
        xianjiaText.text = Math.Round(info.xianjia, 2).ToString();
        chengbenText.text = Math.Round(info.chengben, 2).ToString();
        // Ratios are shown as percentages rounded to 2 places, so yingli 0.1234 shows as "12.34%".
        if (info.yingli < 0) {
            yingkuiText.text = (MyText.SetGreen(((long)info.yingliCount).ToString()));
            yingliText.text = MyText.SetGreen(Math.Round(info.yingli * 100, 2).ToString() + "%");
        } else if (info.yingli == 0) {
            yingkuiText.text = MyText.SetWhite(((long)info.yingliCount).ToString());
            yingliText.text = (MyText.SetWhite(Math.Round(info.yingli * 100, 2).ToString() + "%"));
        } else if (info.yingliCount > 0) {
            yingkuiText.text = (MyText.SetRedShall(((long)info.yingliCount).ToString()));
            // With no chengben there is no base for a ratio, so a positive result shows "+∞"
            // instead.
            if (info.chengben > 0) {
                yingliText.text = (MyText.SetRedShall(Math.Round(info.yingli * 100, 2).ToString() + "%"));
            } else {
                yingliText.text = (MyText.SetRedShall("+∞"));
            }
        }

        if (info.allyingli < 0) {
            zylText.text = (MyText.SetGreen(Math.Round(info.allyingli * 100, 2).ToString() + "%"));
        } else if (info.allyingli == 0) {
            zylText.text = MyText.SetWhite(Math.Round(info.allyingli * 100, 2).ToString() + "%");
        } else if (info.allyingli > 0) {
            zylText.text = MyText.SetRedShall(Math.Round(info.allyingli * 100, 2).ToString() + "%");
        }
    }

    /// <summary>
    /// Copies the figures from a trade result into the stored info, including allyingli, without
    /// touching the texts.
    /// </summary>
    public void ResPlayer(StockActionInfo info) {
        this.info.shizhi = info.shizhi;
        this.info.chibi = info.chibi;
        this.info.chicang = info.chicang;
        this.info.nowCount = info.nowCount;

        this.info.xianjia = info.xianjia;
        this.info.chengben = info.chengben;
        this.info.allyingli = info.allyingli;
        this.info.yingliCount = info.yingliCount;
        this.info.yingli = info.yingli;
    }

    /// <summary>
    /// Same copy for the starting state, except allyingli, which keeps its current value.
    /// </summary>
    public void SetStart(StockPlayerInfo info) {
        this.info.shizhi = info.shizhi;
        this.info.chibi = info.chibi;
        this.info.chicang = info.chicang;
        this.info.nowCount = info.nowCount;

        this.info.xianjia = info.xianjia;
        this.info.chengben = info.chengben;
        this.info.yingliCount = info.yingliCount;
        this.info.yingli = info.yingli;
    }

    /// <summary>
    /// Prefixes pick the action and are removed with Replace. A "face@:" with a non-zero target
    /// plays for 4s and flies from this head to the target player's head; with target 0 it plays on
    /// this head for 2s. Strings with no known prefix are logged to chat and shown in the speech
    /// bubble for 2.5s.
    /// </summary>
    public void Speak(string str, long to) {
        if (str.StartsWith("face@:")) {
            str = str.Replace("face@:", "");
            if (to != 0) {
                GameObject obj = FaceManager.Playface("myFace/" + str, this.transform, 4f);
                // FindPlayerByID must return a player for to; the head position is read straight
                // from its result.
                obj.GetComponent<MyMoveTo>().MoveTo(head.transform.position, StockGameController.UI.FindPlayerByID(to).head.transform.position);
                return;
            } else {
                GameObject obj = FaceManager.Playface("myFace/" + str, this.head.transform, 2f);
            }
        } else if (str.StartsWith("speak@:")) {
            str = str.Replace("speak@:", "");
            if (info.sex == 1) {
                SoundManager.PlaySound("DZSound/female/" + str, 5f);
            } else {
                SoundManager.PlaySound("DZSound/female/" + str, 5f);
            }
            Debug.Log(str);
            ChatController.Record(info.nickname + "：" + str);
            this.speak.speak(str, 2.5f);
        } else if (str.StartsWith("sound@:")) {
            str = str.Replace("sound@:", "");
            StartCoroutine(LoadSound(str));
        } else {
            ChatController.Record(info.nickname + "：" + str);
            this.speak.speak(str, 2.5f);
        }
    }

    /// <summary>
    /// Hides the inner "Image/Image" child of the data panel.
    /// </summary>
    public void ShowOtherData() {
        transform.Find("Image").Find("Image").GetComponent<Image>().gameObject.SetActive(false);
    }

    /// <summary>
    /// The offline badge is shown only when isOnline is 0.
    /// </summary>
    public void SetDissOnline(int isOnline) {
        info.isOnline = isOnline;
        diaoxian.gameObject.SetActive(info.isOnline == 0);
    }
}
