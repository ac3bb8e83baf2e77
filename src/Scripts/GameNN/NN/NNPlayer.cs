/*
 * Drives one seat's display in the NN table: Init looks up the child widgets once and resets them,
 * SetPlayer stores a PlayerInfo, and UpdatePlayer redraws the seat from that info and
 * RoomInfo.status. The Res methods apply single updates such as dealt cards, a qiang value, a
 * jiaofen value or a finished hand. For the local user, UpdatePlayer also calls the NN prompts on
 * NNGameController.UI. Init must run before the other methods, because the cached fields stay null
 * until its first call. SetPlayer must run before UpdatePlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class NNPlayer : PlayerBase
{
    [HideInInspector]
    public NNShowNN shownn;
    public HeadTanCore headtan;
    public MY.MyGrideUpdate handGrid;

    [HideInInspector]
    public List<NNCard> handCards = new List<NNCard>();

	[HideInInspector]
	public GameObject qiangChoose;
	
	[HideInInspector]
	public GameObject goldStartPos;

    Text nickname;
    Text gold;
    Text score;
    Text ingot;
    NumSet fen;
    GameObject zhuang;
    GameObject fenbg;
    GameObject wancheng;
    GameObject dissOnline;
    Image qiang;
    //选择的牛的牛的显示
    Image niu;
    Transform h;
    #region 初始化
    /// <summary>
    /// Child lookups run only while h is null, so the first call caches the widgets and every later
    /// call only resets them. handCards therefore never gains duplicate entries.
    /// </summary>
    public void Init()
    {
        if (h == null)
        {
            h = transform.GetChild(0);
            nickname = h.Find("nickname").GetComponent<Text>();
            gold = h.Find("gold").GetComponent<Text>();
            ingot = h.Find("ingot").GetComponent<Text>();
            head = h.Find("RawHead").GetComponent<RawImage>();
            ready = h.Find("isReady").gameObject.GetComponent<Image>();
            zhuang = h.Find("zhuang").gameObject;
            qiang = h.Find("qiang").GetComponent<Image>();
            fenbg = h.Find("fenbg").gameObject;
            dissOnline = h.Find("dissOnline").gameObject;
            fen = h.Find("fen").GetComponent<NumSet>();
            niu = handGrid.transform.Find("nn").GetComponent<Image>();
            wancheng = handGrid.transform.Find("wancheng").gameObject;
			qiangChoose=h.Find("qiangChoose").gameObject;
			goldStartPos=h.Find("goldStartPos").gameObject;
            // Assumes the first five children of handGrid each carry an NNCard, which gives
            // handCards exactly five slots.
            for (int i = 0; i < 5; i++)
            {
                handCards.Add(handGrid.transform.GetChild(i).GetComponent<NNCard>());
            }
            score = h.Find("score").GetComponent<Text>();
        }
		
		qiangChoose.gameObject.SetActive(false);
        score.gameObject.SetActive(NNGameController.UI.roomType == 1);
        gold.gameObject.SetActive(NNGameController.UI.roomType == 0);
        ingot.gameObject.SetActive(NNGameController.UI.roomType == 2);

        SetDelsySlider(0, 1);
        handGrid.gameObject.SetActive(false);
        ready.gameObject.SetActive(false);
        zhuang.SetActive(false);
        qiang.gameObject.SetActive(false);
        niu.gameObject.SetActive(false);

        SetOnline(1);
        ShowYiWancheng(false);
        foreach (NNCard nc in handCards)
        {
            // A cardId of -1 marks an empty slot, and ShowHandCards uses it to decide whether a
            // new card rolls in.
            nc.cardId = -1;
            nc.RePos();
        }
        SetJiaofen(-1);
        SetQiang(-1);

    }



    public void SetReady(int rea)
    {
        ready.gameObject.SetActive(rea == 1);
        info.isReady = rea;
    }
    public void SetPlayer(PlayerInfo player)
    {
        info = player;
    }
    public void UpdatePlayer()
    {
		
        // With no info or a uid of 0 or less, the seat is hidden and info is replaced with a fresh
        // PlayerInfo, so later reads of info are not null.
        if (info == null || info.uid <= 0)
        {
            gameObject.SetActive(false);
            info = new PlayerInfo();
            return;
        }
        else
        {
           gameObject.SetActive(true); 
        }
        nickname.text = info.nickname;
        UpdateGold();

        string url = info.headUrl;

        // A value of five or more characters is fetched as a remote head after its quotes are
        // stripped. A shorter value is appended to a resource path, so "3" loads "heads/head3".
        if (url.Length >= 5)
        {
            url = url.Replace("\"", "");
            HeadManager.ins.GetHead(head, url);
        }
        else
        {
            head.texture = (Texture)Resources.Load("heads/head" + url);
        }

        // In status 5 only the name, gold and head are refreshed.
        if (RoomInfo.status == 5)
        {
			return;
        }
        if (RoomInfo.status > 0)
        {

			
            SetQiang(info.qiangzhuang);
            // In status 1 the qiang image shows whenever a choice exists (not -1). In the other
            // positive statuses it shows only for the banker.
            if (RoomInfo.status == 1)
            {
               qiang.gameObject.SetActive(info.qiangzhuang != -1);
            }
            else
            {
                qiang.gameObject.SetActive(info.banker == 1);
            }
            if (RoomInfo.status == 3)
            {
                ShowYiWancheng(info.haveFinish == 1);
            }

            // Draws a masked copy of the hand first. The lines below then reveal the full hand
            // with its NN result once it is finished (status 3) or in status 4.
            ResGetCard(info.handcards);
			
            if (RoomInfo.status  == 3 && info.haveFinish == 1)
            {
                ShowHandCards(info.handcards,true);
            }
            else if (RoomInfo.status == 4)
            {
                ShowHandCards(info.handcards,true);
            }
        }

        // The local user is prompted only while qiangzhuang is still negative.
        if (RoomInfo.status == 1 && info.uid == GameManager.user.uid )
        {
            if( info.qiangzhuang < 0)
            NNGameController.UI.NeedQiangzhuang(info.qiangzhuang);
        }
        if (RoomInfo.status >= 2)
        {
            SetZhuang();
            SetJiaofen(info.jiaofen);
        }
        if (RoomInfo.status == 0)
             ready.gameObject.SetActive(info.isReady == 1);
        if (RoomInfo.status == 2 && info.uid == GameManager.user.uid && info.banker == 0)
        {
            NNGameController.UI.NeedJiaofen(info.jiaofen);
        }
        if (RoomInfo.status == 3 && info.uid == GameManager.user.uid)
        {
            // NeedLiangPai gets 0 once this hand is finished and 1 while it is not.
            if (info.haveFinish == 1)
                NNGameController.UI.NeedLiangPai(0);
            else
                NNGameController.UI.NeedLiangPai(1);
        }

    }

    IEnumerator GetImage(string url)
    {
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = (Texture2D)GameManager.ins.TextureS[url];
        }
        else
        {
            string savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath)) {
                url = "file://" + savePath;
            }

            WWW www = new WWW(url);
            yield return www;
            head.texture = (Texture2D)www.texture;
            if (string.IsNullOrEmpty(savePath)) { 
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }

    }


    public void SetDelsySlider(float left, float all)
    {
        headtan.SetDelsySlider(left, all);
    }
    #endregion

    #region 金币积分
    public void UpdateGold()
    {
        score.gameObject.SetActive(NNGameController.UI.roomType == 1);
        gold.gameObject.SetActive(NNGameController.UI.roomType == 0);
        ingot.gameObject.SetActive(NNGameController.UI.roomType == 2);

        // Values of 100000 or more are divided by 10000 and get the "万" suffix. For example,
        // 250000 shows "25万" and 123456 shows "12.3456万", while 99999 shows unchanged.
        double showgold = info.gold;
        if (showgold >= 100000)
        {
            gold.text = (showgold / 10000.0).ToString() + "万";
        }
        else
        {
            gold.text = showgold.ToString();
        }

        double showIngot = info.ingot;
        if (showIngot >= 100000)
        {
            ingot.text = (showIngot / 10000.0).ToString() + "万";
        }
        else
        {
            ingot.text = showIngot.ToString();
        }
        score.text = info.score.ToString();
    }
    #endregion

    #region 牌的操作
    /// <summary>
    /// Returns the ids in slot order, with -1 for empty slots.
    /// </summary>
    public List<int> GetHandCards()
    {
        List<int> each = new List<int>();
        foreach (NNCard nc in handCards)
        {
            each.Add(nc.cardId);
        }
        return each;
    }

    public void ReCardsPos()
    {
        foreach (NNCard nc in handCards)
        {
            nc.RePos();
        }
    }
    #endregion

    #region 准备操作

    public void CanStart()
    {

    }
    public void ReqStart()
    {
    }
    /// <summary>
    /// info.handcards keeps the real ids, and only the copy is masked. For the local player below
    /// status 3, the fifth card (index 4) is hidden, so the list needs at least five entries. Other
    /// players see every card hidden until haveFinish is 1.
    /// </summary>
    public void ResGetCard(List<int> cards)
    {
        info.handcards = cards;
        List<int> each = new List<int>();
        CopyTo(cards, each);
        if (info.uid == GameManager.user.uid )
        {
            if (RoomInfo.status < 3) 
            {
                each[4] = -1;
            }
        }
        else 
        {
            if (info.haveFinish != 1) 
            {
                for(int i=0;i<each.Count;i++)
                  each[i] = -1;
            }
        }
        ShowHandCards(each);
    }
    void CopyTo(List<int> from, List<int> to)
    {
        to.Clear();
        to.AddRange(from);
    }
    /// <summary>
    /// Only a real id arriving in an empty slot sets and rolls that card, and -1 clears a slot. A
    /// slot that already holds a card keeps it even if a different id arrives. A list longer than
    /// five would index past handCards.
    /// </summary>
    public void ShowHandCards(List<int> cards, bool showNN = false)
    {
        handGrid.gameObject.SetActive(true);
        // The non-short-circuit & evaluates both sides, but ClickNiu runs only when the status is
        // at least 3 and showNN is true.
        if (RoomInfo.status >= 3 & showNN)
        {
            SetNiu(NNCore.ins.ClickNiu( cards));
        }
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i] != -1 &&  handCards[i].cardId==-1)
            {
                handCards[i].SetCard(cards[i], false, this);
                handCards[i].Roll();
            }
            else if (cards[i] == -1) 
            {
                handCards[i].SetCard(cards[i], false, this);
            }
        }
    }
    void SetNiu(int niu)
    {
        // The image becomes visible before the status check. Above status 3 it keeps whatever
        // sprite it had.
        this.niu.gameObject.SetActive(true);
        if (RoomInfo.status > 3) ///显示说牛的环节之前
            return;
        // Values up to 10 load the matching n sprite and sound, 20 reuses n10, and any other value
        // leaves the sprite unchanged.
        if (niu <= 10)
        {
            this.niu.sprite = Resources.Load<Sprite>("NN/nn_type/n" + niu.ToString());
            SoundManager.PlaySound("sound_nn/man/n" + niu.ToString(),5f);
        }
        else if(niu== 20)
        {
            this.niu.sprite = Resources.Load<Sprite>("NN/nn_type/n10");
            SoundManager.PlaySound("sound_nn/man/n10" , 5f);
        }
    }
    #endregion

    #region 完成操作
    public void ShowYiWancheng(bool show)
    {
        wancheng.SetActive(show);
    }



    #endregion

    #region 抢庄说话
    public void NeedQiangzhuang()
    {
     
    }
    public void ReqQiangzhuang()
    {
 


    }

    public void ResQiangzhuang(int qiang)
    {
        SetDelsySlider(0, 1);
        // The sound path is built from the value, so 2 plays "sound_nn/qiangzhuang/2bei".
        SoundManager.PlaySound("sound_nn/qiangzhuang/"+qiang.ToString()+"bei",5f);
        SetQiang(qiang);
    }

    void SetQiang(int qiang)
    {
        // A negative value hides the image, and 3 loads "nn/nnqiang/qiang3".
        this.qiang.gameObject.SetActive(qiang >= 0 );
        if (qiang >= 0)
        {
            this.qiang.sprite = Resources.Load<Sprite>("nn/nnqiang/qiang" + qiang.ToString());
        }
    }


    public void ResQiangzhuangResult(int isZhuang)
    {
        SetZhuang();
        qiang.gameObject.SetActive(isZhuang == 1);
        // The zhuangAnimation child is looked up on every call rather than cached by Init.
        if (isZhuang == 1)
        {
            SoundManager.PlaySound("sound_nn/GAME_dingzhuang",5f);
            h.Find("zhuangAnimation").gameObject.SetActive(true);
		}
    }

    IEnumerator WaitFlyZhuang()
    {
        zhuang.transform.position = NNGameController.UI.transform.position;
        // Starts the zhuang marker at the controller's position and moves it up to 15 units per
        // fixed update until it is within 0.1 of its parent.
        while (Vector2.Distance(zhuang.transform.position,zhuang.transform.parent.position)>0.1f)
        {
            yield return new WaitForFixedUpdate();
            zhuang.transform.position = Vector2.MoveTowards(zhuang.transform.position,zhuang.transform.parent.position,15);
        }
    }
    public void SetZhuang( )
    {
       
        zhuang.gameObject.SetActive(info.banker == 1);
    }
    #endregion
    #region 叫分操作
    public void NeedJiaofen()
    {
       

    }
    public void ReqJiaofen()
    {
       
    }

    public void ResJiaofen(int fen)
    {
        SetDelsySlider(0, 1);
        SetJiaofen(fen);
    }

    public void SetJiaofen(int fen)
    {
        // Zero or negative hides the number, which is how Init clears it with -1. A positive value
        // is drawn with an "x" prefix.
        this.fen.gameObject.SetActive(fen > 0);
        if (fen > 0)
        {
            this.fen.Set("x",fen,false, "NumBers/greenNum");
        }
    }
    #endregion
    #region 亮牌操作
    public void NeedLiangPai()
    {
        // Shows the unmasked stored hand only for the local user, without the NN result.
        if (info.uid == GameManager.user.uid)
        {
            ShowHandCards(info.handcards);
        }
    }
    public void ResLiangPai(int liang)
    {
        SetDelsySlider(0, 1);
        // Whatever value arrives is stored, but the wancheng marker is shown regardless of that
        // value.
        info.haveFinish = liang;
        ShowYiWancheng(true);
    }

    public void ResSingleResult()
    {
    }
    #endregion
    #region 在线状态

    public void SetOnline(int  onLine)
    {

        // Only 0 shows the dissOnline marker, and any other value hides it.
        dissOnline.SetActive(onLine == 0);

    }
    #endregion

}
