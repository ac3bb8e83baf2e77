/*
 * Drives one seat's player display in a turn-based board game: avatar, ready, banker and offline
 * markers come from the PlayerInfo set by SetPlayer, which must be called before UpdatePlayer
 * reads it. Moves are gated by a turn flag. NeedPlay sets the flag and starts the head countdown.
 * ReqPlay sends a WZPlay message only while the flag is set. ResPlay clears the flag, stores the
 * confirmed play and hides the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class WZPlayer : PlayerBase
{
    [HideInInspector]
    public NNShowNN shownn;
    [HideInInspector]
    public int heibaitype;

    public HeadTanCore headtan;
    public WZItemPos itemPos;
    public GameObject zhuang;
    public GameObject dissOnline;
    public List<NNCard> handCards = new List<NNCard>();

    /// <summary>
    /// Holds the most recent play handed to ResPlay, replaced on each call.
    /// </summary>
    WZPlayInfo lastPlayCardsInfo = new WZPlayInfo();
    private Transform h;
    /// <summary>
    /// True from NeedPlay until ResPlay; ReqPlay refuses moves while it is false.
    /// </summary>
    bool canPlay = false;

    public void Init() {
        itemPos.SetNum(0);
        heibaitype = 0;
        // The first child is looked up once and kept for later Init calls.
        if (h == null) h = transform.GetChild(0);
        SetDelaySlider(0, 1);
        ready.gameObject.SetActive(false);
        zhuang.SetActive(false);
        SetOnline(1);
        // Each card is reset to id -1 and moved back to its start position, so no card from the
        // previous round stays visible.
        foreach (NNCard item in handCards) {
            item.cardId = -1;
            item.RePos();
        }
    }
    public void SetReady(int ready) {
        this.ready.gameObject.SetActive(ready == 1);
        info.isReady = ready;
    }
    public void SetPlayer(PlayerInfo player)
    {
        info = player;
    }
    public void UpdatePlayer()
    {
        // An empty seat is hidden, and info is swapped for a blank PlayerInfo so later reads of
        // info do not meet null.
        if (info == null || info.uid <= 0)
        {
            gameObject.SetActive(false);
            info = new PlayerInfo();
            return;
        }
        gameObject.SetActive(true);
        string headUrl = info.headUrl;
        // Values longer than five characters are treated as a URL, with any quote marks removed,
        // and loaded asynchronously; shorter values name a bundled avatar, so "3" loads Resources
        // "heads/head3".
        if (headUrl.Length > 5)
        {
            headUrl = headUrl.Replace(@"""", "");
            StartCoroutine(GetImage(headUrl));
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + headUrl);
        }      
        // The banker marker is refreshed only once the room status reaches 2.
        if (RoomInfo.status >= 2)
            SetZhuang();

        //首次进入界面刷新准备信息
        if (RoomInfo.status == 0) {
            ready.gameObject.SetActive(info.isReady == 1);
        }
    }

    /// <summary>
    /// 是否在线
    /// </summary>
    /// <param name="onLine">0离线，1在线</param>
    public void SetOnline(int onLine) {
        dissOnline.SetActive(onLine == 0);
    }

    /// <summary>
    /// 设置庄
    /// </summary> 
    public void SetZhuang()
    {
        zhuang.gameObject.SetActive(info.banker == 1);
    }
    IEnumerator GetImage(string url)
    {
        // The http form is rewritten to https before the cache lookup, so cache keys always use
        // the https form.
        if (url.StartsWith("http://")) url = "https://" + url.Substring(7);
        if (GameManager.ins.TextureS.ContainsKey(url)) {
            head.texture = GameManager.ins.TextureS[url];
        } else {
            // When a saved copy exists the image is read from the local file. On a download error
            // the head keeps its previous texture. Only fresh network downloads are saved to disk
            // and added to the cache, keyed by the URL.
            string savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath)) {
                url = "file://" + savePath;
            }
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
                yield break;
            head.texture = www.texture;
            if (string.IsNullOrEmpty(savePath)) {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }
    }
    /// <summary>
    /// 轮到你啦
    /// </summary>
    /// <param name="info"></param>
    public void NeedPlay(WZNeedChupaiInfo info)
    {
        canPlay = true;
        headtan.gameObject.SetActive(true);
        headtan.SetDelsySlider(info.leftTime, info.allTime, false);
        // The text prompt appears only when the turn belongs to the local user; the countdown
        // shows for every seat.
        if (info.uid == GameManager.user.uid)
        {
            CommonController.ShowMessage("该你啦!", 1);
        }
    }
    /// <summary>
    /// 玩家出牌返回
    /// </summary>
    /// <param name="info"></param>
    public void ResPlay(WZPlayInfo info)
    {
        canPlay = false;
        lastPlayCardsInfo = info;
        headtan.gameObject.SetActive(false);
    }
    /// <summary>
    /// 玩家请求出牌
    /// </summary>
    /// <param name="info"></param>
    public void ReqPlay(WZPosInfo info)
    {
        if (!canPlay)
        {
            CommonController.ShowMessage("不该你", 2);
            return;
        }
        // The move uses this seat's heibaitype and uid with the clicked x and y; canPlay stays
        // true until the server's reply reaches ResPlay.
        WZPlayInfo play = new WZPlayInfo();
        play.posInfo = new WZPosInfo();
        play.posInfo.num = heibaitype;
        play.posInfo.x = info.x;
        play.posInfo.y = info.y;
        play.uid = this.info.uid;
        play.roomNum = RoomInfo.roomNum;
        MyClient.ins.Send<WZPlayInfo>(MsgEnum.WZPlay, play);
    }

    public void SetDelaySlider( float left,float all) {
        headtan.SetDelsySlider(left, all, false);
    }
}
