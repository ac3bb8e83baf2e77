/*
 * Binds a room panel's texts, buttons and card views by fixed child paths in Awake, then sends
 * button clicks to DZGameController.UI actions or opens the DZShangyishou view. Init resets
 * DZSetLai and hides the three card views in fanpais. JustSetZhuapai later fills and shows those
 * views and updates the card under DZSetLai from RoomInfo.laizi. Both methods rely on the bindings
 * made in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DZMenSet : MonoBehaviour
{

    public DZSetLai DZSetLai;
    public List<DZCard> fanpais = new List<DZCard>();
    public GameObject fangjian;
    public GameObject invite;
    public Text roomId, jushu, beishu, dzdifen, ruan, ying, lai, moshi, difentext;
    public DZShangyishou dzsysui;
    public Button tuichu, invitewx, invitexl, sys;


    void Awake()
    {
        FindGetChild();
    }
    void FindGetChild()
    {
        // Every path is fixed. If a child is renamed or moved, Find returns null and the next call
        // throws, so the bindings after it are never made.
        this.DZSetLai = transform.Find("GameObject").Find("Image").Find("laizicard").GetComponent<DZSetLai>();
        this.fangjian = transform.Find("GameObject").Find("bgDown").Find("roomnum").gameObject;
        this.invite = transform.Find("inviteandjiesan").Find("invite").gameObject;
        this.roomId = fangjian.transform.Find("roomNum").GetComponent<Text>();
        this.jushu = transform.Find("GameObject").Find("bgDown").Find("zhanji").Find("count").GetComponent<Text>();
        this.beishu = transform.Find("GameObject").Find("Image").Find("beishu").Find("beishu").GetComponent<Text>();
        this.dzdifen = transform.Find("GameObject").Find("Image").Find("dzdifen").Find("dzdifen").GetComponent<Text>();
        this.ruan = transform.Find("GameObject").Find("Image").Find("grid").Find("zha").Find("ruan").GetComponent<Text>();
        this.ying = transform.Find("GameObject").Find("Image").Find("grid").Find("zha1").Find("ying").GetComponent<Text>();
        this.lai = transform.Find("GameObject").Find("Image").Find("grid").Find("zha2").Find("lai").GetComponent<Text>();
        this.moshi = transform.Find("GameObject").Find("fangjian").Find("moshi").GetComponent<Text>();
        this.difentext = transform.Find("GameObject").Find("fangjian").Find("difen").GetComponent<Text>();
        this.dzsysui = transform.Find("GameObject").Find("sys").Find("sysui").GetComponent<DZShangyishou>();
        this.tuichu = transform.Find("inviteandjiesan").Find("tuichufangjian").GetComponent<Button>();
        // Awake runs once per component, so each button gets exactly one listener from here.
        this.tuichu.onClick.AddListener(TuiChu);
        this.invitewx = invite.transform.Find("invite").GetComponent<Button>();
        this.invitewx.onClick.AddListener(ShareWx);
        this.invitexl = invite.transform.Find("invite1").GetComponent<Button>();
        this.invitexl.onClick.AddListener(ShareXl);
        this.sys = transform.Find("GameObject").Find("sys").Find("shangyishou").GetComponent<Button>();
        this.sys.onClick.AddListener(Shangyishou);
        // The order matters because JustSetZhuapai fills fanpais by index: base, base1 and base2
        // become positions 0, 1 and 2.
        fanpais.Add(transform.Find("GameObject").Find("Image").Find("fanpai").Find("base").GetComponent<DZCard>());
        fanpais.Add(transform.Find("GameObject").Find("Image").Find("fanpai").Find("base1").GetComponent<DZCard>());
        fanpais.Add(transform.Find("GameObject").Find("Image").Find("fanpai").Find("base2").GetComponent<DZCard>());

    }
    public void Init()
    {
        DZSetLai.Init();
        foreach (var item in fanpais)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void JustSetZhuapai(List<int> zhuas)
    {
        // Shows one view per entry in zhuas. More than three entries run past fanpais and throw.
        // Fewer entries leave the remaining views as Init left them; for example, two entries fill
        // base and base1 and leave base2 hidden.
        for (int i = 0; i < zhuas.Count; i++)
        {
            fanpais[i].SetCard(zhuas[i]);
            fanpais[i].gameObject.SetActive(true);
        }

        // The card under DZSetLai is shown only when RoomInfo.laizi is 0 or more, but SetCard
        // still receives the value when it is negative.
        this.DZSetLai.transform.GetChild(0).gameObject.SetActive(RoomInfo.laizi > -1);
        print("设置赖子牌：" + RoomInfo.laizi);
        this.DZSetLai.transform.GetChild(0).GetComponent<DZCard>().SetCard(RoomInfo.laizi);
    }

    void TuiChu()
    {
        DZGameController.UI.OnClickLeaveRoom();
    }
    void ShareWx()
    {
        DZGameController.UI.Sharetofriend();
    }
    void ShareXl()
    {
        DZGameController.UI.SharetofriendByXianliao();
    }
    void Shangyishou()
    {
        // The object is activated before Show is called on it.
        dzsysui.gameObject.SetActive(true);
        dzsysui.Show();
    }
}
