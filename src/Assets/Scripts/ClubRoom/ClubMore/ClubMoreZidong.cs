/*
 * Edits a club's automatic room plans: four plan slots, each holding an on flag and a
 * game-specific room setup. OnEnable sends ClubGetRoomConfiger, and ResSet keeps the returned plan
 * array in js, relabels the slot toggles and, on the first reply, selects slot 0. Selecting a slot
 * (FangAnSet) copies its stored values into this window and into the pdk, dz or mj child panel,
 * and those panels write pay and chat back through ClubController.UI.more.zidong. ReqSaveSet reads
 * the panels' fields and sends the selected slot with ClubChangeRoomConfiger, and ResSvaSet takes
 * the updated array.
 */
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class ClubMoreZidong : WindowBase
{
    public ClubMoreZidongCreatePdk pdkgame;
    public ClubMoreZidongCreateDz dzgame;
    public ClubMoreZidongCreateMj mjgame;

    public MyToggle fangan0;
    public MyToggle fangan1;
    public MyToggle fangan2;
    public MyToggle fangan3;
    public MyToggle pdktg;
    public MyToggle ddztg;
    public MyToggle scmjtg;

    public MyToggle pay0;
    public MyToggle pay1;

    public MyToggle chaoshitg;
    public MyToggle jiesantg;
    public MyToggle chattg;

    public Button zidongguanbt;
    public Button zidongkaibt;
    public Button savebt;

    /// <summary>
    /// On flag of the selected plan, 0 or 1; FangAnSet reads it from the stored plan and ReqSaveSet
    /// sends it as isOn.
    /// </summary>
    public int kai;

    /// <summary>
    /// chaoshiff and jiesanff mirror their toggles as 1 when on and 0 when off.
    /// </summary>
    public int chaoshiff;
    public int jiesanff;
    /// <summary>
    /// pay is 1 when pay0 is chosen and 0 when pay1 is chosen, and is saved as isEachGive.
    /// </summary>
    public int pay;
    /// <summary>
    /// Saved as canSpeak; the child panels also overwrite it directly when a plan is loaded.
    /// </summary>
    public int chat;
    /// <summary>
    /// Selects both the visible panel and the info shape built in ReqSaveSet: 5 pdk, 6 dz, 8 mj.
    /// </summary>
    public int gameType;

    /// <summary>
    /// Index of the selected plan slot, 0 to 3 from the four plan toggles, sent as index when
    /// saving.
    /// </summary>
    public int fangan;
    public List<Text> openTexts = new List<Text>();
    /// <summary>
    /// True from the first FindChild lookup until the first ResSet, so slot 0 is auto-selected only
    /// once.
    /// </summary>
    bool IsFirst;
    public void FindChild()
    {
        // Lookups and listener wiring run once, guarded by pdkgame still being unset; the child
        // panels' FindChild calls below run every time and guard themselves. This must run before
        // a plan reply is handled, since ResSet uses fangan0 and openTexts.
        if (pdkgame == null)
        {
            Transform content = transform.Find("content");
            pdkgame = content.Find("pdk").GetComponent<ClubMoreZidongCreatePdk>();
            dzgame = content.Find("dz").GetComponent<ClubMoreZidongCreateDz>();
            mjgame = content.Find("mj").GetComponent<ClubMoreZidongCreateMj>();

            Transform fanAnTrans = transform.Find("fangangrid");
            fangan0 = fanAnTrans.Find("fangan").GetComponent<MyToggle>();
            // Each plan toggle passes its slot index; the order fangan, fangan1, fangan2, fangan3
            // matches the openTexts order below, so slot i is labelled by openTexts[i].
            fangan0.AddOnChooseListener<int>(FangAnSet, 0);
            fangan1 = fanAnTrans.Find("fangan1").GetComponent<MyToggle>();
            fangan1.AddOnChooseListener<int>(FangAnSet, 1);
            fangan2 = fanAnTrans.Find("fangan2").GetComponent<MyToggle>();
            fangan2.AddOnChooseListener<int>(FangAnSet, 2);
            fangan3 = fanAnTrans.Find("fangan3").GetComponent<MyToggle>();
            fangan3.AddOnChooseListener<int>(FangAnSet, 3);

            Transform gameTrans = content.Find("game").Find("grid");
            pdktg = gameTrans.Find("pdk").GetComponent<MyToggle>();
            // The codes 5, 6 and 8 are the same ones ChooseGame, ReqSaveSet and FangAnSet switch
            // on.
            pdktg.AddOnChooseListener<int>(ChooseGame, 5);
            ddztg = gameTrans.Find("dz").GetComponent<MyToggle>();
            ddztg.AddOnChooseListener<int>(ChooseGame,6);
            scmjtg = gameTrans.Find("mj").GetComponent<MyToggle>();
            scmjtg.AddOnChooseListener<int>(ChooseGame, 8);

            Transform payTransbg = content.Find("paymethod").Find("grid");
            pay0 = payTransbg.Find("toggle").GetComponent<MyToggle>();
            // pay0 passes 1 and pay1 passes 0; the child panels click pay0 for isEachGive 1 and
            // pay1 for 0, matching this.
            pay0.AddOnChooseListener<int>(PayMethod,1);
            pay1 = payTransbg.Find("toggle1").GetComponent<MyToggle>();
            pay1.AddOnChooseListener<int>(PayMethod, 0);

            chaoshitg = content.Find("chaoshi").GetComponent<MyToggle>();
            // These three use click listeners, so their handlers read isOn instead of receiving a
            // value.
            chaoshitg.AddOnClickListener(ChaoShiFafen);
            jiesantg = content.Find("jiesan").GetComponent<MyToggle>();
            jiesantg.AddOnClickListener(JieSanFafen);
            chattg = content.Find("chat").GetComponent<MyToggle>();
            chattg.AddOnClickListener(ChatBaoqing);

            openTexts.Add(fangan0.transform.Find("Text").GetComponent<Text>());
            openTexts.Add(fangan1.transform.Find("Text").GetComponent<Text>());
            openTexts.Add(fangan2.transform.Find("Text").GetComponent<Text>());
            openTexts.Add(fangan3.transform.Find("Text").GetComponent<Text>());

            transform.Find("close").GetComponent<Button>().onClick.AddListener(HideView);
            zidongguanbt = content.Find("zidong").Find("guan").GetComponent<Button>();
            // The guan button passes 1 and the kai button 0, so whichever button is visible,
            // clicking it flips kai and swaps which button shows.
            zidongguanbt.AddOnClickListener<int>(ZidongGuanOrKai,1);
            zidongkaibt = content.Find("zidong").Find("kai").GetComponent<Button>();
            zidongkaibt.AddOnClickListener<int>(ZidongGuanOrKai, 0);
            savebt = content.Find("save").GetComponent<Button>();
            savebt.onClick.AddListener(ReqSaveSet);

            IsFirst = true;
        }
        pdkgame.FindChild();
        dzgame.FindChild();
        mjgame.FindChild();
    }
    /// <summary>
    /// The plan list is requested each time the window becomes active, not only on first open.
    /// </summary>
    public void OnEnable()
    {
        ReqSet();
    }
    private void Start()
    {

    }
    public void HideView()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows only the panel matching the code; any other value hides all three panels but is still
    /// stored.
    /// </summary>
    public void ChooseGame(int type)
    {
        pdkgame.gameObject.SetActive(type == 5);
        dzgame.gameObject.SetActive(type == 6);
        mjgame.gameObject.SetActive(type == 8);
        gameType = type;
    }
    public void PayMethod(int type)
    {
        pay = type;
    }
    /// <summary>
    /// Visibility follows the new value: 0 shows the guan button, 1 shows kai. Example: with kai 0
    /// only guan shows; clicking it calls this with 1, so kai becomes 1 and only kai shows.
    /// </summary>
    public void ZidongGuanOrKai(int type)
    {
        zidongguanbt.gameObject.SetActive(type == 0);
        zidongkaibt.gameObject.SetActive(type == 1);
        kai = type;
    }
    /// <summary>
    /// Stores 1 when the toggle reads on and 0 otherwise; JieSanFafen and ChatBaoqing follow the
    /// same pattern for their flags.
    /// </summary>
    public void ChaoShiFafen()
    {
       
        if (chaoshitg.isOn)
        {
            chaoshiff = 1;

        }
        else if (!chaoshitg.isOn)
        {
            chaoshiff = 0;
        }
    }
    public void JieSanFafen()
    {
      
        if (jiesantg.isOn)
        {
            jiesanff = 1;
        }
        else if (!jiesantg.isOn)
        {
            jiesanff = 0;
        }
    }
    public void ChatBaoqing()
    {
        
        if (chattg.isOn)
        {
            chat = 1;
        }
        else if (!chattg.isOn)
        {
            chat = 0;
        }
    }
    public void ReqSet()
    {
        var msg = new JSONObject();
        msg.AddField("clubid", ClubController.UI.clubid);
        MyClient.ins.Send(MsgEnum.ClubGetRoomConfiger, msg);
    }
    /// <summary>
    /// Builds the info for the current gameType from the visible panel's fields plus pay and chat,
    /// then wraps it with the slot index, on flag and club id and sends ClubChangeRoomConfiger.
    /// </summary>
    public void ReqSaveSet()
    {
        JSONObject jsinfo = null;
        switch (gameType)
        {
            case 5:
                jsinfo = JSONObject.GetJson(new PDKRoomBaseInfo
                {
                    gameType = gameType,

                    maxRound = pdkgame.jushu,
                    isEachGive = pay,
                    canSpeak = chat
                });
                break;
            case 6:
                jsinfo = JSONObject.GetJson(new DZRoomBaseInfo
                {
                    gameType = gameType,

                    containLai = dzgame.lai,
                    limitBomb = dzgame.fengding,
                    maxRound = dzgame.jushu,
                    difen = dzgame.fen,
                    isEachGive = pay,
                    canSpeak = chat
                });

                break;
            case 8:
                jsinfo = JSONObject.GetJson(new MJRoomBaseInfo
                {
                    gameType = gameType,
                    maxRound = mjgame.jushu,
                    isEachGive = pay,
                    canSpeak = chat,
                    playType = mjgame.playType,
                    containLai = mjgame.containLai
                });
                break;
            // Any other gameType is only logged, leaving jsinfo null.
            default:
                Debug.LogError("gametype " + gameType.ToString());
                break;
        }
        var msg = new JSONObject();
        msg.AddField("info", jsinfo);
        msg.AddField("index", fangan);
        msg.AddField("isOn", kai);
        msg.AddField("clubid", ClubController.UI.clubid);
        MyClient.ins.Send(MsgEnum.ClubChangeRoomConfiger, msg);
    }
    /// <summary>
    /// Loads slot type from js: sets fangan, restores the on flag and its button, then, when the
    /// stored info has a gameType, clicks that game's toggle and passes the deserialized info to
    /// the matching panel's UpDateUI.
    /// </summary>
    public void FangAnSet(int type)
    {
        fangan = type;
        // Entries are matched on their index field, not their list position, so js must already
        // hold the server reply.
        JSONObject mjson = js.Find(mjs => { return mjs.GetInt("index") == type; });

        kai = mjson.GetInt("isOn");
        zidongguanbt.gameObject.SetActive(kai == 0);
        zidongkaibt.gameObject.SetActive(kai == 1);

        JSONObject info = mjson.GetField("info");
        // A slot whose info has no gameType leaves the game choice and panels as they were.
        if (info.ContainsKey("gameType"))
        {
            gameType = info.GetInt("gameType");
            switch (gameType)
            {
                case 5:
                    pdktg.OnClick();
                    var pdkinfo = info.DeserializeObject<PDKRoomBaseInfo>();
                    pdkgame.UpDateUI(pdkinfo);
                    break;
                case 6:
                    ddztg.OnClick();
                    var ddzinfo = info.DeserializeObject<DZRoomBaseInfo>();
                    dzgame.UpDateUI(ddzinfo);
                    break;
                case 8:
                    scmjtg.OnClick();
                    var scmjinfo = info.DeserializeObject<MJRoomBaseInfo>();
                    mjgame.UpDateUI(scmjinfo);
                    break;
                default:
                    print("未知游戏");
                    break;
            }
        }
    }
    /// <summary>
    /// Labels each slot as on or off from its isOn value; index i is found by its index field and
    /// written to openTexts[i], so js can hold at most four entries and must contain every index
    /// below its count. An isOn other than 0 or 1 leaves that label unchanged.
    /// </summary>
    public void FangAnOpenState()
    {
        for (int i = 0; i < js.Count; i++)
        {
            int open = js.Find(mjs => { return mjs.GetInt("index") == i; }).GetInt("isOn");
            if (open == 0)
            {
                openTexts[i].text = "方案" + (i + 1).ToString() + "（未开启）";
            }
            else if (open == 1)
            {
                openTexts[i].text = "方案" + (i + 1).ToString() + "（开启中）";
            }
        }

    }
    /// <summary>
    /// Latest plan array from the server, one JSONObject per slot with index, isOn and info fields.
    /// </summary>
    List<JSONObject> js = new List<JSONObject>();
    public void ResSet(JSONObject data)
    {
        js = data.ToArrayJson();
        FangAnOpenState();
     
        // Only the first reply after FindChild's lookup selects slot 0; later replies keep the
        // slot the user is on.
        if (IsFirst)
        {
            fangan0.OnClick();
            IsFirst = false;
        }
    }
    /// <summary>
    /// Reply to a save: replaces the plan array and relabels the slots without reselecting any
    /// slot.
    /// </summary>
    public void ResSvaSet(JSONObject data)
    {
        js.Clear();
        js = data.ToArrayJson();
        FangAnOpenState();
    }

}
