/*
 * Draws one meld group of up to four tile slots and plays the matching call sound and effect. Init
 * must run first: it collects four NMJCard slots from the first four children, restores their
 * face-up sprite and tint, hides them and finds the "dirs" marker. SetChipenggang stores the meld
 * code and picks a layout method for it (Chi, Peng, Gang, AnGang or Gai). Each layout starts from
 * SetCard, which fills and shows all four slots, and then hides or restyles some of them. Sounds
 * are then chosen by the player's sex, and win codes advance the shared huindex on
 * MJGameController.UI instead of drawing tiles.
 */
using MY;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NChiPengGang : MonoBehaviour
{

    /// <summary>
    /// Face-up sprite of slot 0, captured by the first Init; later Init calls copy it back onto all
    /// four slots, undoing the back sprites AnGang puts on them.
    /// </summary>
    Sprite firstSprite;
    /// <summary>
    /// Filled once from children 0 to 3 in order, so slot i is transform child i, which Gai relies
    /// on when it rotates children directly.
    /// </summary>
    List<NMJCard> cards = new List<NMJCard>();
    /// <summary>
    /// Parent of the direction markers; stays null until Init finds a child named "dirs", and
    /// SetDirection and Chi need it set.
    /// </summary>
    Transform dirs;
    /// <summary>
    /// Set by each SetChipenggang; when true, Chi leaves the marker where Init placed it instead of
    /// moving it over the claimed tile.
    /// </summary>
    bool isResult;

    /// <summary>
    /// Meld code of the last SetChipenggang call, reset to -1 by Init.
    /// </summary>
    [HideInInspector]
    public int type;

    //设置方向标
    void Direction(long selfuid, long otheruid)
    {
        // Stays 0 unless RoomInfo.type is 2, so in other room types the marker points at dir0.
        int d = 0;
        int n = RoomInfo.players.Count;
        if (RoomInfo.type == 2)
        {
            d = MJGameController.UI.FindPlayerByID(otheruid).info.seatNo -
                MJGameController.UI.FindPlayerByID(selfuid).info.seatNo;
        }
        // Adding 4 before the modulo keeps negative seat differences in range: other seat 0 minus
        // self seat 3 gives -3, and (-3 + 4) % 4 = 1.
        SetDirection((d + 4) % 4);
    }

    public void SetDirection(int dir)
    {
        // The marker parent is shown even in replay, but every child is hidden first, so at most
        // one arrow is visible.
        dirs.gameObject.SetActive(true);
        for (int i = 0; i < dirs.childCount; i++)
        {
            dirs.GetChild(i).gameObject.SetActive(false);
        }
        //回放不显示
        if (RoomInfo.status == 3)
            return;
        // The arrow is found by name, "dir" plus the number; if no child matches, every arrow
        // stays hidden and only an error is logged.
        Transform dird = dirs.Find("dir" + dir);
        if (dird != null)
        {
            dird.gameObject.SetActive(true);
            return;
        }
        Debug.LogError("未找到 dir" + dir);
    }
    /// <summary>
    /// Can be called again when the group is reused: slots are collected only while the list is
    /// empty, but tint, arrow and sprite are reset on every call.
    /// </summary>
    public void Init()
    {
        type = -1;
        gameObject.SetActive(true);
        if (cards.Count == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                if (transform.GetChild(i).GetComponent<NMJCard>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<NMJCard>();
                }
                cards.Add(transform.GetChild(i).GetComponent<NMJCard>());
            }
        }
        foreach (var c in cards)
        {
            var gao = c as Component;
            //图片上的箭头
            gao.transform.GetChild(0).gameObject.SetActive(false);
            // Clears the pink tint that Chi puts on the claimed tile.
            gao.GetComponent<Image>().color = new Color(1f, 1, 1, 1);
        }

        // The first call reads slot 0's current sprite as the face-up default; later calls write
        // that sprite back to all slots.
        if (firstSprite == null)
            firstSprite = cards[0].GetComponent<Image>().sprite;
        else
        {
            foreach (var item in cards)
            {
                item.GetComponent<Image>().sprite = firstSprite;
            }
        }

        CloseAll();
        // The marker is parked over slot 1, the middle of a three-tile meld, and stays hidden
        // until SetDirection shows it.
        dirs = transform.Find("dirs");
        if (dirs != null)
        {
            dirs.gameObject.SetActive(false);
            dirs.localPosition = cards[1].transform.localPosition;
        }
    }
    
    void CloseAll()
    {
        foreach (var card in cards)
        {
            card.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// other 表示碰牌的人或者被杠的人
    /// </summary>
    /// <param name="type"></param>
    public void SetChipenggang(bool isResult, long uid, long otherid, int type,
        List<int> cards, int operCard, bool PlaySound = true)
    {
        // Codes 1 and 9 use Chi, 2 uses Peng, 3, 10, 11 and 12 use Gang, 13 uses AnGang and 22
        // uses Gai. Codes 4 and 14 draw nothing, and any other code only stores type and shows the
        // object. Sex 1 selects the boy sound folder; any other value selects the gril one.
        this.type = type;
        this.isResult = isResult;
        MJPlayer player = null;
        // uid must belong to a found player for every code that plays audio or calls AnGang or
        // Gai, because player.info and ActionPos are read directly.
        player = MJGameController.UI.FindPlayerByID(uid);
        var otplayer = MJGameController.UI.FindPlayerByID(otherid);
        //吃碰杠胡后，显示相应的吃碰杠胡画面
        gameObject.SetActive(true);
        switch (type)
        {
            //----------------明吃--------------
            case 1:
                Chi(cards, operCard);
                if (!PlaySound)
                    break;
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/chi", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/chi", 5f);
                }
                FaceManager.Playface("mjEffert/chi", player.ActionPos, .8f);
                break;
            //--------------明碰----------------
            case 2:
                Peng(cards[0]);
                if (!PlaySound)
                    break;
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/peng", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/peng", 5f);
                }
                FaceManager.Playface("mjEffert/peng", player.ActionPos, 0.8f);
                break;
            //------------编杠--------------
            case 3:
                Gang(cards[0]);
                if (!PlaySound)
                    break;
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/gang", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/gang", 5f);
                }
                FaceManager.Playface("mjEffert/gang", player.ActionPos, 0.8f);
                break;
            //----------------点炮-------------
            case 4:
                // With PlaySound false, this break also skips the huindex increment and the
                // HuIndex call, so no win order is recorded; code 14 below has no such check.
                if (!PlaySound)
                    break;

                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/hu", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/hu", 5f);
                }
                // huindex lives on MJGameController.UI and is shared by all groups: the first and
                // second wins (huindex 1 and 2) show xiezhan, the third (3) does not.
                MJGameController.UI.huindex++;
                MJGameController.UI.FindPlayerByID(uid).HuIndex(MJGameController.UI.huindex, uid, otherid);
                if (MJGameController.UI.huindex < 3)
                {
                    MJGameController.UI.xiezhan.gameObject.SetActive(true);
                }
                break;

            //-------------袄麻子--------------
            case 9:
                // Code 9 lays out like a chi and plays the dao sound, but plays no face effect.
                Chi(cards, operCard);
                if (!PlaySound)
                    break;
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/dao", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/dao", 5f);
                }
                break;
            //--------------编杠----------------
            case 10:
            // Codes 10 and 11 draw a four-tile gang with no sound or effect, whatever PlaySound
            // is.
            case 11:
                Gang(cards[0]);
                break;
            //----------------需要牌局外播放音效-------------
            case 12:
                Gang(cards[0]);
                if (!PlaySound)
                    break;
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/gang", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/gang", 5f);
                }
                FaceManager.Playface("mjEffert/gang", player.ActionPos, 0.8f);
                break;

            //------------暗杠--------------------
            case 13:
                AnGang(cards[0], player);
                if (!PlaySound)
                    break;
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/angang", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/angang", 5f);
                }
                FaceManager.Playface("mjEffert/gang", player.ActionPos, 0.8f);
                break;
            //-------------自摸----------------
            case 14:
                // The self-draw win plays its sound even when PlaySound is false.
                if (player.info.sex == 1)
                {
                    SoundManager.PlaySound("mjSound/boy/zimo", 5f);
                }
                else
                {
                    SoundManager.PlaySound("mjSound/gril/zimo", 5f);
                }
                MJGameController.UI.huindex++;
                MJGameController.UI.FindPlayerByID(uid).HuIndex(MJGameController.UI.huindex, uid, otherid);
                if (MJGameController.UI.huindex < 3)
                {
                    MJGameController.UI.xiezhan.gameObject.SetActive(true);
                }
                break;
            //-----------------补杠-----------------
            case 22:
                // Passes the acting player's uid so Gai can tell the local user's meld from other
                // players' melds.
                Gai(player.info.uid, cards[0]);
                break;

        }
    }

    /// <summary>
    /// Needs at least three ids. The caller's list is sorted in place, so anyone holding the same
    /// list sees the new order: ids 5, 3, 4 with operaCard 4 become 3, 4, 5, and slot 1 gets the
    /// tint.
    /// </summary>
    public void Chi(List<int> cards, int operaCard)
    {
        cards.Sort();//吃牌看起来排序
        // Fills all four slots with the lowest id and shows them; the first three are then
        // overwritten, and slot 3 is hidden at the end.
        SetCard(cards[0]);
        this.cards[0].SetCard(cards[0], null, true);
        this.cards[1].SetCard(cards[1], null, true);
        this.cards[2].SetCard(cards[2], null, true);

        for (int i = 0; i < 3; i++)
        {
            // Every slot whose id equals the claimed tile is tinted pink; outside results, the
            // marker moves to that slot's x with y and z set to 0.
            if (this.cards[i].cardId == operaCard) {//吃牌指示
                this.cards[i].GetComponent<Image>().color = new Color(1f, 0.8f, 0.8f, 1f);
                if (!isResult) {
                    dirs.localPosition = new Vector3(this.cards[i].transform.localPosition.x, 0f, 0f);
                }
            }
        }
        this.cards[3].gameObject.SetActive (false);
    }
    /// <summary>
    /// All four slots get the same id, then the fourth is hidden, leaving three.
    /// </summary>
    public void Peng(int cardId)
    {
        SetCard(cardId);
        cards[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows all four slots with the same id.
    /// </summary>
    public void Gang(int cardId)
    {
        SetCard(cardId);
    }
    /// <summary>
    /// When another player's hidden gang is shown live (not review, status not 3) in room type 5,
    /// all four slots get a back sprite and their card objects are hidden. Otherwise only slots 0
    /// to 2 are turned over and slot 3 stays face up. localIndex 0 and 2 use "bdown", 1 and 3 use
    /// "deskceb", and any other index keeps the current sprites.
    /// </summary>
    public void AnGang(int cardId, MJPlayer info)
    {
        // isReview reads the replay flag only in room type 2; in every other room type it stays
        // false.
        var isReview = false;
        if (RoomInfo.type == 2)
        {
            isReview = MJGameController.UI.isHuifang;
        }

        if (info.info.uid != GameManager.user.uid && !isReview &&
            RoomInfo.status != 3 && RoomInfo.type == 5)
        {
            switch (info.localIndex)
            {
                case 0:
                    var img3 = cards[3].GetComponent<Image>();
                    var img2 = cards[2].GetComponent<Image>();
                    Sprite tsp = Resources.Load<Sprite>("mjcards/bdown");
                    // The chained assignment makes spt the same loaded sprite, so all four images
                    // end up with it.
                    var spt = cards[0].GetComponent<Image>().sprite = tsp;
                    cards[1].GetComponent<Image>().sprite = tsp;
                    img2.sprite = spt;
                    img3.sprite = spt;
                    break;
                case 1:
                    var img4 = cards[3].GetComponent<Image>();
                    var img5 = cards[2].GetComponent<Image>();
                    Sprite lsp = Resources.Load<Sprite>("mjcards/deskceb");
                    var spl = cards[0].GetComponent<Image>().sprite = lsp;
                    cards[1].GetComponent<Image>().sprite = lsp;
                    img5.sprite = spl;
                    img4.sprite = spl;
                    break;
                case 2:
                    var img6 = cards[3].GetComponent<Image>();
                    var img7 = cards[2].GetComponent<Image>();
                    Sprite td = Resources.Load<Sprite>("mjcards/bdown");
                    var spd = cards[0].GetComponent<Image>().sprite = td;
                    cards[1].GetComponent<Image>().sprite = td;
                    img7.sprite = spd;
                    img6.sprite = spd;
                    break;
                case 3:
                    var img8 = cards[3].GetComponent<Image>();
                    var img9 = cards[2].GetComponent<Image>();
                    Sprite rsp = Resources.Load<Sprite>("mjcards/deskceb");
                    var spr = cards[0].GetComponent<Image>().sprite = rsp;
                    cards[1].GetComponent<Image>().sprite = rsp;
                    img9.sprite = spr;
                    img8.sprite = spr;
                    break;
            }

            // SetCard runs after the sprite swap and shows all four slots; the loop then hides the
            // card object of each one.
            SetCard(cardId);
            for (int i = 0; i < 4; i++)
            {
                cards[i].card.gameObject.SetActive(false);
            }
        }
        else
        {
            switch (info.localIndex)
            {
                case 0:
                    var img0 = cards[2].GetComponent<Image>();
                    var img1 = cards[1].GetComponent<Image>();
                    Sprite tsp1 = Resources.Load<Sprite>("mjcards/bdown");
                    var spt1 = cards[0].GetComponent<Image>().sprite = tsp1;
                    img1.sprite = spt1;
                    img0.sprite = spt1;
                    break;
                case 1:
                    var img3 = cards[2].GetComponent<Image>();
                    var img4 = cards[1].GetComponent<Image>();
                    Sprite lsp1 = Resources.Load<Sprite>("mjcards/deskceb");
                    var spl1 = cards[0].GetComponent<Image>().sprite = lsp1;
                    img4.sprite = spl1;
                    img3.sprite = spl1;
                    break;
                case 2:
                    var img = cards[2].GetComponent<Image>();
                    var img6 = cards[1].GetComponent<Image>();
                    Sprite td1 = Resources.Load<Sprite>("mjcards/bdown");
                    var spd1 = cards[0].GetComponent<Image>().sprite = td1;
                    img6.sprite = spd1;
                    img.sprite = spd1;
                    break;
                case 3:
                    var img00 = cards[2].GetComponent<Image>();
                    var img2 = cards[1].GetComponent<Image>();
                    Sprite rsp1 = Resources.Load<Sprite>("mjcards/deskceb");
                    var spr1 = cards[0].GetComponent<Image>().sprite = rsp1;
                    img2.sprite = spr1;
                    img00.sprite = spr1;
                    break;
            }

            SetCard(cardId);
            // Only the first three slots lose their card object, so slot 3 still shows the tile.
            for (int i = 0; i < 3; i++)
            {
                cards[i].card.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows three slots with the same id. Children 0 and 2, and child 1 unless id is the local
    /// user's, get the quaternion (0, -1, 0, 0), a half turn about the Y axis. Slot 3 is hidden.
    /// </summary>
    public void Gai(long id, int cardId)
    {
        SetCard(cardId);
        transform.GetChild(0).localRotation = new Quaternion(0, -1f, 0, 0);
        if (id != GameManager.user.uid)
        {
            transform.GetChild(1).localRotation = new Quaternion(0, -1f, 0, 0);
        }
        transform.GetChild(2).localRotation = new Quaternion(0, -1f, 0, 0);
        cards[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// First step of every layout: gives all four slots the same id and shows them; callers then
    /// hide or restyle the slots they do not need.
    /// </summary>
    void SetCard(int cardId)
    {
        foreach (var card in cards)
        {
            card.SetCard(cardId, null, true);
            card.gameObject.SetActive(true);
        }
    }

   
}
