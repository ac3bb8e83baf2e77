/*
 * Back-office window that shows one management panel at a time, chosen from a side menu. Awake
 * hides every panel. HideButton then shows only the menu entries the user's isManager level allows
 * and opens a default panel. Each OnClick handler calls HideAll before activating its own panel,
 * so only the chosen panel among these fields stays active. Activating a panel lets its OnEnable
 * run each time it is picked, as BackGiveGoldUI and BackOpenPrizeUI do to reload their lists.
 */
using UnityEngine;
using UnityEngine.UI;
using MY;

public class BackUI : WindowBase {
    public bool isOtherAccount = true;

    public const bool isGold=false;

    /// <summary>
    /// Gold per card for manager-level amounts. BackGiveGoldUI uses it to convert manager transfers
    /// and its summary totals, e.g. 3 cards become 33000000 gold.
    /// </summary>
    public const long oneKaGold = 11000000; 
    //要控制的窗口
    public CHBackGroundCreateAccount create;
    public CHBackGroundPlayerList playerList;
    public BackBetRecord betRecord;
    public CHBackGroundCZ cz;
    public CHBackGroundCZRecord czRecord;
    public CHBackGroundRecordParticus gamesepcies;
    public CHBackGroundSZ gameset;
    public CHBGRankSet rankset;
    public CHBackBackList backlist;
    public CHBackWhiteList whiteList;
    public CHBackGroundCheckClub checkClub;
    public BackOpenPrizeUI openPrizeui;
    public GetRankPrizeUI rankPrizeUI;
    public BackGiveGoldUI giveGoldui;
    public BackRankBackListUI rankBackUI;

    public void Awake()
    {
        // HideAll must come before HideButton, because HideButton may activate a default panel
        // that HideAll would otherwise switch off again.
        HideAll();
        HideButton();
    }
    //根据权限，隐藏不该有的按钮
    private void HideButton()
    {
        Transform give_t;
        Transform cz_t;
        Transform czRecord_t;
        Transform player_t;
        Transform bmd_t;
        Transform create_t;
        Transform hmd_t;
        Transform rank_t;
        Transform set_t;
        Transform particulars_t;
        Transform record_t;
        Transform prize_t;
        Transform open_t;
        Transform rankhmd_t;
        give_t = Tool.FindFormatLocal(transform, "scroll/grid/give");
        cz_t = Tool.FindFormatLocal(transform, "scroll/grid/cz");
        czRecord_t = Tool.FindFormatLocal(transform, "scroll/grid/czRecord");
        player_t = Tool.FindFormatLocal(transform, "scroll/grid/players");
        bmd_t = Tool.FindFormatLocal(transform, "scroll/grid/bmd");
        create_t = Tool.FindFormatLocal(transform, "scroll/grid/create");        
        hmd_t = Tool.FindFormatLocal(transform, "scroll/grid/hmd");
        rank_t = Tool.FindFormatLocal(transform, "scroll/grid/rank");
        set_t = Tool.FindFormatLocal(transform, "scroll/grid/set");        
        particulars_t= Tool.FindFormatLocal(transform, "scroll/grid/playRecord");
        record_t = Tool.FindFormatLocal(transform, "scroll/grid/betRecord");
        prize_t = Tool.FindFormatLocal(transform, "scroll/grid/GetRankPrizeRecord");
        open_t = Tool.FindFormatLocal(transform, "scroll/grid/openPrize");
        rankhmd_t= Tool.FindFormatLocal(transform, "scroll/grid/rankhmd");
        // Thresholds: cz needs any level above 0 and czRecord needs 1. create, give, playRecord
        // and betRecord need 6. players, bmd, hmd, set, rank, GetRankPrizeRecord, openPrize and
        // rankhmd need 9.
        cz_t.gameObject.SetActive(GameManager.user.isManager > 0);
        player_t.gameObject.SetActive(GameManager.user.isManager >= 9);
        bmd_t.gameObject.SetActive(GameManager.user.isManager >= 9);
        create_t.gameObject.SetActive(GameManager.user.isManager >= 6);
        hmd_t.gameObject.SetActive(GameManager.user.isManager >= 9);        
        set_t.gameObject.SetActive(GameManager.user.isManager >= 9);
        rank_t.gameObject.SetActive(GameManager.user.isManager >= 9);
        prize_t.gameObject.SetActive(GameManager.user.isManager >= 9);
        open_t.gameObject.SetActive(GameManager.user.isManager >= 9);
        rankhmd_t.gameObject.SetActive(GameManager.user.isManager >= 9);        
        czRecord_t.gameObject.SetActive(GameManager.user.isManager >= 1);
        give_t.gameObject.SetActive(GameManager.user.isManager >= 6);
        particulars_t.gameObject.SetActive(GameManager.user.isManager >= 6);
        record_t.gameObject.SetActive(GameManager.user.isManager >= 6);
        // Under Mark.shz these overrides win over the level checks: bmd is shown at every level,
        // and cz, create and give are hidden even at high levels.
        if(GameManager.ins.mark == Mark.shz)
        {
            bmd_t.gameObject.SetActive(true);
            cz_t.gameObject.SetActive(false);
            create_t.gameObject.SetActive(false);
            give_t.gameObject.SetActive(false);
        }

        // Picks the default panel. Levels 1–6 outside shz open cz, and level 9 and above open the
        // player list. Level 0, or shz up to level 6, opens czRecord. Levels 7 and 8 match no
        // branch, so no panel opens for them.
        if (GameManager.user.isManager > 0 && GameManager.user.isManager <= 6 && GameManager.ins.mark != Mark.shz)
        {
            // The menu toggle is set on along with opening the panel, so the menu state matches
            // what is shown.
            cz_t.GetComponent<MyToggle>().isOn = true;
            OnClickCZ();
        }
        //管理级别是9代表平台管理员，只有这级才有权限给user修改级别、和权限管理
        else if(GameManager.user.isManager >= 9)
        {
            player_t.GetComponent<MyToggle>().isOn = true;
            OnClickPlayerList();
        }
        else if (GameManager.user.isManager == 0 || (GameManager.ins.mark == Mark.shz && GameManager.user.isManager <= 6))
        {
            czRecord_t.GetComponent<MyToggle>().isOn = true;
            OnClickCZRecord();
        }
    }
    /// <summary>
    /// Covers all fifteen panel fields; a panel missing here could stay visible next to another
    /// one.
    /// </summary>
    private void HideAll()
    {
        create.gameObject.SetActive(false);
        playerList.gameObject.SetActive(false);
        betRecord.gameObject.SetActive(false);
        cz.gameObject.SetActive(false);
        czRecord.gameObject.SetActive(false);
        gamesepcies.gameObject.SetActive(false);
        gameset.gameObject.SetActive(false);
        rankset.gameObject.SetActive(false);
        backlist.gameObject.SetActive(false);
        whiteList.gameObject.SetActive(false);
        checkClub.gameObject.SetActive(false);
        openPrizeui.gameObject.SetActive(false);

        rankPrizeUI.gameObject.SetActive(false);
        giveGoldui.gameObject.SetActive(false);
        rankBackUI.gameObject.SetActive(false);
    }

    public void OnClickRankBackUI()
    {
        HideAll();
        rankBackUI.gameObject.SetActive(true);
    }


    /// <summary>
    /// Activating this panel runs BackGiveGoldUI.OnEnable, which resets and reloads its transfer
    /// history.
    /// </summary>
    public void OnClickGiveGold()
    {
        HideAll();
        giveGoldui.gameObject.SetActive(true);
    }
    /// <summary>
    /// 获取排行榜领取记录
    /// </summary>
    public void OnClickGetRankPrizeUI()
    {
        HideAll();
        rankPrizeUI.gameObject.SetActive(true);
    }
    public void OnClickOpenPrize()
    {
        HideAll();
        // Showing the panel triggers BackOpenPrizeUI.OnEnable and a fresh first-page request.
        openPrizeui.gameObject.SetActive(true);
    }
    public void OnClickwhiteList()
    {
        HideAll();
        whiteList.gameObject.SetActive(true);
    }
    public void OnClickCreate()
    {
        HideAll();
        create.gameObject.SetActive(true);
    }
    /// <summary>
    /// Also opened directly by HideButton as the default for level 9 and above.
    /// </summary>
    public void OnClickPlayerList()
    {
        HideAll();
        playerList.gameObject.SetActive(true);
    }
    public void OnClickRecord()
    {
        HideAll();
        betRecord.gameObject.SetActive(true);
    }
    public void OnClickGameRecord()
    {
        HideAll();
        gamesepcies.gameObject.SetActive(true);
    }
    public void OnClickGameSet()
    {
        HideAll();
        gameset.gameObject.SetActive(true);
    }
    /// <summary>
    /// Also opened by HideButton as the default for levels 1–6 outside shz.
    /// </summary>
    public void OnClickCZ()
    {
        HideAll();
        cz.gameObject.SetActive(true);
    }
    /// <summary>
    /// Also opened by HideButton for level 0 and for shz users up to level 6.
    /// </summary>
    public void OnClickCZRecord()
    {
        HideAll();
        czRecord.gameObject.SetActive(true);
    }
    public void OnClickRankSet()
    {
        HideAll();
        rankset.gameObject.SetActive(true);
    }

    public void OnClickBacklist()
    {
        HideAll();
        backlist.gameObject.SetActive(true);
    }

    /// <summary>
    /// Follows the same hide-all-then-show pattern as every other handler.
    /// </summary>
    public void OnClickCheckClub()
    {
        HideAll();
        checkClub.gameObject.SetActive(true);
    }
}
