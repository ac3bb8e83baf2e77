/*
 * Fills one player's row on a per-round mahjong result panel. FindChild looks up the child widgets
 * once. UpdateUI then sets the name, score, banker flag, win-type text and badges, lays out hand
 * cards and fills the chi/peng/gang melds. Hand cards equal to RoomInfo.laizi are moved to the
 * front, and a winner's winning card goes last. Card widgets come from a pool built by cloning
 * handgrid's first child, and their positions are taken from handgrid's child slots, which are
 * cached in pos.
 */
using DraveRia;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MJSingleResultItem:MonoBehaviour
{
    /// <summary>
    /// Slot transforms read from handgrid the first time Init runs; UpdateUI works on a copy so the
    /// cache keeps every slot.
    /// </summary>
    private List<Transform> pos = new List<Transform>();
    public Transform handgrid;
    public RawImage head;
    public Text score;
    public Text type;
    public Text nickname;
    public NChipenggangs Chipenggangs;
    public Image zimo, dianpao, hupai, fangzhu;

    /// <summary>
    /// Cards shown by the latest UpdateUI, in slot order; Init hides them and Sort rewrites them.
    /// </summary>
    private List<NMJCard> handCards = new List<NMJCard>();

    public SCMJPlayerInfo info;

    public int tempScore = 0;

    public void FindChild()
    {
        // handgrid acts as the "already looked up" flag, so the Find calls run only while it is
        // unset.
        if (handgrid == null)
        {
            handgrid = transform.Find("handgrid");

            head = transform.Find("head").GetComponent<RawImage>();
            score = transform.Find("score").GetComponent<Text>();
            type = transform.Find("type").GetComponent<Text>();
            nickname = head.transform.Find("nickname").GetComponent<Text>();
            Chipenggangs = transform.Find("chipenggangs").GetComponent<NChipenggangs>();
            zimo = transform.Find("zimo").GetComponent<Image>();
            dianpao = transform.Find("dianpao").GetComponent<Image>();
            hupai = transform.Find("hupai").GetComponent<Image>();
            fangzhu = transform.Find("fangzhu").GetComponent<Image>();

        }

   
    }
    public void UpdateUI(SCMJPlayerInfo info,SCMJSingleResultInfo singleInfo)
    {
        // Order matters: Init needs handgrid from FindChild, and it hides the previous round's
        // cards before new ones are taken from the pool.
        FindChild();
        Init();

        this.info = info;

        zimo.gameObject.SetActive(false);
        dianpao.gameObject.SetActive(false);
        hupai.gameObject.SetActive(false);
        gameObject.SetActive(true);

        // Layout runs on a throwaway copy of the cached slots so that RemoveRange below never
        // shrinks this.pos.
        var pos = new List<Transform>();

        var currentPos = pos;
        CopyTo(this.pos, currentPos);

        var pos_i = 0;

        nickname.text = info.nickName;
        type.text = "";

        pos_i = info.actions.Count;
        // Each meld uses three leading slots, so hand cards start after them; with 2 melds, slots
        // 0–5 are dropped and the first hand card sits on slot 6.
        currentPos.RemoveRange(0, pos_i * 3);

        fangzhu.gameObject.SetActive(info.isBanker==1 ? true : false);

        tempScore = (int)info.tempScore;
        score.text = tempScore + "";


        // The in-game player seat, if found, also gets the new gold and ingot values.
        MJPlayer pp = MJGameController.UI.FindPlayerByID(info.uid);

        if (pp != null)
        {
            pp.UpdateGoldOrScore(info.gold, 0, info.ingot);
        }



        if(info.hus.Count>0)
        {
            MJHuInfo hui = info.hus[0];


            // When the winner's dianpao id is their own uid (self-drawn), the winning card is
            // already the last hand card. It is lifted out, the laizi cards are moved ahead of the
            // rest, and the winning card is put back at the end.
            if (hui.dianpaouid==info.uid)
            {
                int huCard = info.nowHandCard[info.nowHandCard.Count - 1];
                info.nowHandCard.Remove(huCard);

                // List.Remove drops one match per call, so each laizi found is removed once; for
                // hand [3,9,9,4] with laizi 9 the result is [9,9,3,4].
                List<int>  laizis=info.nowHandCard.FindAll((int go)=> {
                    return go == RoomInfo.laizi;
                });

                foreach (var la in laizis)
                {
                    info.nowHandCard.Remove(la);
                }

                laizis.AddRange(info.nowHandCard);

                info.nowHandCard = laizis;

                info.nowHandCard.Add(huCard);
                type.text = "自摸";
            }
            else
            {
               

                List<int> laizis = info.nowHandCard.FindAll((int go) => {
                    return go == RoomInfo.laizi;
                });

                foreach (var la in laizis)
                {
                    info.nowHandCard.Remove(la);
                }

                laizis.AddRange(info.nowHandCard);

                info.nowHandCard = laizis;
                // Here the winning card is not in the hand list, so hui.huCard is appended after
                // the reordered cards.
                info.nowHandCard.Add(hui.huCard);
                type.text = "胡牌";
            }

            // Extra win types are appended to the type text in a fixed order, each after a
            // separator.
            if (hui.hus.Contains(MJHuType.pengpenghu))
            {
                type.text += "、碰碰胡";
            }

            if (hui.hus.Contains(MJHuType.qingyishe))
            {
                type.text += "、清一色";
            }

            if (hui.hus.Contains(MJHuType.longqidui))
            {
                type.text += "、七对";
            }

        }
        else
        {
            List<int> laizis = info.nowHandCard.FindAll((int go) => {
                return go == RoomInfo.laizi;
            });

            foreach (var la in laizis)
            {
                info.nowHandCard.Remove(la);
            }

            laizis.AddRange(info.nowHandCard);

            info.nowHandCard = laizis;
        }

       

        // Badges are shown only for playType 0, from the round's winner and discarder ids. Both
        // equal to this uid means a self-draw; only huuid matching means a win off a discard; only
        // dpuid matching means this player discarded into the win, and the type text is then
        // replaced.
        if (singleInfo.playType == 0)
        {
            if(singleInfo.huuid==info.uid&&singleInfo.dpuid==info.uid)
                zimo.gameObject.SetActive(true);
            

            if (singleInfo.huuid == info.uid && singleInfo.dpuid != info.uid)
                hupai.gameObject.SetActive(true);
            

            if (singleInfo.huuid != info.uid && singleInfo.dpuid == info.uid)
            {
                dianpao.gameObject.SetActive(true);
                type.text = "点炮";
            }
              
        }

        // Hand card i sits on slot i of the trimmed slot list, so there must be at least as many
        // remaining slots as hand cards.
        for (int i = 0; i < info.nowHandCard.Count; i++)
        {
            NMJCard item = GetInsCard();
            item.transform.position = currentPos[i].position;
            item.transform.SetParent(handgrid);
            item.transform.localScale = Vector3.one;
            item.SetCard(info.nowHandCard[i]);
            item.gameObject.SetActive(true);
            handCards.Add(item);

        }


        // Melds are cleared first and then each recorded action is redrawn, so melds from an
        // earlier round do not remain.
        Chipenggangs.Init();
        foreach (var item in info.actions)
        {
                Chipenggangs.SetChiPengGang(true, item.auid, item.tuid,item.type, item.aCards, item.tcard, true);
           
        }

        // A short headUrl leaves the avatar as it was; longer ones have quotes stripped before
        // loading.
        if (info.headUrl.Length > 5)
        {
            info.headUrl = info.headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, info.headUrl);
        }
    }

   



    /// <summary>
    /// Pool of every card clone made by GetInsCard; inactive entries are free for reuse.
    /// </summary>
    List<NMJCard> mjcards = new List<NMJCard>();
    NMJCard card;

    /// <summary>
    /// Re-sorts the displayed cards in place and leaves the slots unchanged. For example, with
    /// laizi 5 and cards [3,5,1], the 5 is pulled out, [3,1] is sorted to [1,3], and the result
    /// [5,1,3] is written into handCards. handCards must hold at least cards.Count entries.
    /// </summary>
    public void Sort(List<int> cards, bool Laizi = true)
    {
        List<int> tempCards = new List<int>();
        tempCards.AddRange(cards);

        List<int> laizis=new List<int>();
        if(Laizi)
        {
             laizis= tempCards.FindAll((int go) => {
                return go == RoomInfo.laizi;
            });

            foreach (var la in laizis)
            {
                tempCards.Remove(la);
            }
        }
        

        // Pairwise exchange sort into ascending order.
        for (int i = 0; i < tempCards.Count; i++)
        {
            for (int j = i + 1; j < tempCards.Count; j++)
            {
                if (tempCards[i] > tempCards[j])
                {
                    int temp = tempCards[i];
                    tempCards[i] = tempCards[j];
                    tempCards[j] = temp;
                }
            }
        }

        laizis.AddRange(tempCards);

        

        for (int i = 0; i < cards.Count; i++)
        {
            handCards[i].SetCard(laizis[i]);
        }
    }

    private void CopyTo(List<Transform> from, List<Transform> to)
    {
        to.Clear();
        to.AddRange(from);
    }

    private void Init()
    {
        // The first handgrid child is the clone template for the pool.
        card = handgrid.GetChild(0).GetComponent<NMJCard>();

        // Filled only once, because pooled clones are later parented under handgrid and would
        // otherwise be counted as slots.
        if (pos.Count == 0)
            for (int i = 0; i < handgrid.childCount; i++)
                pos.Add(handgrid.GetChild(i));

        foreach (var item in handCards)
        {
            item.gameObject.SetActive(false);
        }
        handCards.Clear();
    }



    /// <summary>
    /// Hands out the first inactive pooled card, or clones the template and adds it to the pool;
    /// the caller activates it, which marks it as taken.
    /// </summary>
    private NMJCard GetInsCard()
    {
        NMJCard CardIns = mjcards.Find((go) => {
            return !go.gameObject.activeSelf;
        });

        if (CardIns == null)
        {
            CardIns = Instantiate(card);
            mjcards.Add(CardIns);
        }
        return CardIns;
    }
}
