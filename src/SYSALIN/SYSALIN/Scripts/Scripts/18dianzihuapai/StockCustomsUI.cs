/*
 * Shows the stock level map as two groups of three level panels that slide into view as the scroll
 * grid is dragged, and handles claiming milestone rewards. ReqStockGuanqia sends the level-info
 * request, and ResStockGuanqia stores the current level, the claimed special rewards and the prize
 * tables. It then calls ShowGuanqia, which fills every level item and special award button. Each
 * frame, Update reads the grid's vertical position to decide which group slides in and which
 * slides out, and reveals a group's award and VIP buttons only once it has settled. The VIP
 * buttons call ReqLingqu, and ResStockSpecialPrize records a claimed reward and refreshes the
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class StockCustomsUI : WindowBase
{
    public Transform grid;
    public Button back;
    /// <summary>
    /// Claimed special rewards, stored as negative level numbers, so the level 15 reward is kept as
    /// -15. ResStockGuanqia replaces the whole list and ResStockSpecialPrize appends to it.
    /// </summary>
    public List<int> nowspecials = new List<int>();
    /// <summary>
    /// Panels are collected from the grid sections in child order. Update addresses indices 0-5
    /// directly, so the first three are the upper group and the next three the lower group.
    /// </summary>
    public List<Image> gkImages = new List<Image>();
    /// <summary>
    /// Special award buttons in the same section order; index i shows info.specialPrize[i]. Update
    /// toggles buttons 0-2 with the upper group and 3-5 with the lower.
    /// </summary>
    public List<StockCustomsButtonItem> awards = new List<StockCustomsButtonItem>();
    /// <summary>
    /// One claim button per grid section; the button at index i claims the reward for level
    /// i*15+15.
    /// </summary>
    public List<Button> vipImages=new List<Button>();

    /// <summary>
    /// Highest level reached, compared in ReqLingqu against the level a VIP reward needs.
    /// </summary>
    public int nowgk;

    /// <summary>
    /// Slide states recomputed at the top of every Update: show flags slide a group in, and leave
    /// flags slide it back out.
    /// </summary>
    bool showshang;
    bool showxia;

    bool leaveshang;
    bool leavexia;


    StockGKInfo info;
    float movespeed;

    void Awake()
    {
        FindGetChild();
        // Fraction of the screen size moved per frame, so slide speed depends on frame rate. With
        // Screen.width 1280, the side panels move 25.6 units a frame and cover the 640 units in 25
        // frames.
        movespeed = 0.02f;
    }
    
    private void OnEnable()
    {
        // Parks both groups away from their resting point: side panels 640 units left or right,
        // and middle panels 720 below (upper group) or above (lower group). Buttons are hidden so
        // they appear only after a slide finishes.
        gkImages[0].transform.localPosition = new Vector3(-640, 0);
        gkImages[1].transform.localPosition = new Vector3(0, -720);
        gkImages[2].transform.localPosition = new Vector3(640, 0);
        gkImages[3].transform.localPosition = new Vector3(-640, 0);
        gkImages[4].transform.localPosition = new Vector3(0, 720);
        gkImages[5].transform.localPosition = new Vector3(640, 0);
        for (int i = 0; i < awards.Count; i++)
        {
            awards[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < vipImages.Count; i++)
        {
            vipImages[i].gameObject.SetActive(false);
        }
        showshang = false;
        showxia = false;
    }

    void Update()
    {
        // A grid y at or below 680 brings in the upper group and sends the lower one away, and a y
        // at or above 760 does the reverse. In between, both groups slide out, which leaves a band
        // where neither group shows.
        if (grid.transform.localPosition.y <= 680)
        {
            showshang = true;
            showxia = false;
            leaveshang = false;
            leavexia = true;
        }
        else if(grid.transform.localPosition.y>=760)
        {
            showshang = false;
            showxia = true;
            leaveshang = true;
            leavexia = false;
        }
        else
        {
            showshang = false;
            showxia = false;
            leaveshang = true;
            leavexia = true;
        }

        if (showshang)
        {
            // Panel 0's x drives the whole group: it starts at -640, and the group is fully in
            // when it reaches 0.
            if (gkImages[0].transform.localPosition.x < 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    gkImages[i].gameObject.SetActive(true);
                }

                gkImages[0].transform.localPosition += new Vector3(movespeed * Screen.width,0);
                gkImages[1].transform.localPosition += new Vector3(0, movespeed * Screen.height);
                gkImages[2].transform.localPosition += new Vector3(-movespeed * Screen.width, 0);
            }
            // Snaps to exactly zero because the fixed step can overshoot, then reveals the group's
            // award buttons and its VIP claim button.
            if(gkImages[0].transform.localPosition.x>=0)
            {
                showshang = false;
                gkImages[0].transform.localPosition = Vector3.zero;
                gkImages[1].transform.localPosition = Vector3.zero;
                gkImages[2].transform.localPosition = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    awards[i].gameObject.SetActive(true);
                }
                vipImages[0].gameObject.SetActive(true);
            }
        }
        if (showxia)
        {
            if (gkImages[3].transform.localPosition.x < 0)
            {
                for (int i = 3; i < 6; i++)
                {
                    gkImages[i].gameObject.SetActive(true);
                }

                gkImages[3].transform.localPosition += new Vector3(movespeed * Screen.width, 0);
                gkImages[4].transform.localPosition += new Vector3(0, -movespeed * Screen.height);
                gkImages[5].transform.localPosition += new Vector3(-movespeed * Screen.width, 0);
            }
            if (gkImages[3].transform.localPosition.x >= 0)
            {
                showshang = false;
                gkImages[3].transform.localPosition = Vector3.zero;
                gkImages[4].transform.localPosition = Vector3.zero;
                gkImages[5].transform.localPosition = Vector3.zero;
                for (int i = 3; i < 6; i++)
                {
                    awards[i].gameObject.SetActive(true);
                }
                vipImages[1].gameObject.SetActive(true);
            }
        }
        if(leaveshang)
        {
            // Hides the buttons on every outward step so none stay clickable while the panels
            // move.
            if (gkImages[0].transform.localPosition.x > -640)
            {
                gkImages[0].transform.localPosition += new Vector3(-movespeed * Screen.width, 0);
                gkImages[1].transform.localPosition += new Vector3(0, -movespeed * Screen.height);
                gkImages[2].transform.localPosition += new Vector3(movespeed * Screen.width, 0);

                for (int i = 0; i < 3; i++)
                {
                    awards[i].gameObject.SetActive(false);
                }
                vipImages[0].gameObject.SetActive(false);
            }
            // Once panel 0 is back at -640 or beyond, this restores the start layout used by
            // OnEnable and deactivates the panels.
            if(gkImages[0].transform.localPosition.x <= -640)
            {
                showshang = false;
                gkImages[0].transform.localPosition = new Vector3(-640, 0);
                gkImages[1].transform.localPosition = new Vector3(0, -720);
                gkImages[2].transform.localPosition = new Vector3(640, 0);
                for (int i = 0; i < 3; i++)
                {
                    gkImages[i].gameObject.SetActive(false);
                }
            }
        }
        if (leavexia)
        {
            if (gkImages[3].transform.localPosition.x > -640)
            {
                gkImages[3].transform.localPosition += new Vector3(-movespeed * Screen.width, 0);
                gkImages[4].transform.localPosition += new Vector3(0, movespeed * Screen.height);
                gkImages[5].transform.localPosition += new Vector3(movespeed * Screen.width, 0);

                for (int i = 3; i < 6; i++)
                {
                    awards[i].gameObject.SetActive(false);
                }
                vipImages[1].gameObject.SetActive(false);
            }
            // Same reset for the lower group, whose middle panel returns above, to y 720.
            if (gkImages[3].transform.localPosition.x <= -640)
            {
                showshang = false;
                gkImages[3].transform.localPosition = new Vector3(-640, 0);
                gkImages[4].transform.localPosition = new Vector3(0, 720);
                gkImages[5].transform.localPosition = new Vector3(640, 0);
                for (int i = 3; i < 6; i++)
                {
                    gkImages[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void FindGetChild()
    {
        grid = transform.Find("scroll").Find("grid");
        back = transform.Find("scroll").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);

        // Every child of a grid section except the last is a level panel. The last child holds the
        // award buttons, followed by the VIP button as its own last child.
        for (int i = 0; i < grid.childCount; i++)
        {
            for (int j = 0; j < grid.GetChild(i).childCount-1; j++)
            {
                gkImages.Add(grid.GetChild(i).GetChild(j).GetComponent<Image>());
            }
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            for (int j = 0; j < grid.GetChild(i).GetChild(grid.GetChild(i).childCount-1).childCount-1; j++)
            {
                awards.Add(grid.GetChild(i).GetChild(grid.GetChild(i).childCount - 1).GetChild(j).GetComponent<StockCustomsButtonItem>());
            }
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            vipImages.Add(grid.GetChild(i).GetChild(grid.GetChild(i).childCount - 1).GetChild(grid.GetChild(i).
                GetChild(grid.GetChild(i).childCount - 1).childCount-1).GetComponent<Button>());
        }

        for (int i = 0; i < vipImages.Count; i++)
        {
            // Binds the level each VIP button requires: 15 for the first section and 30 for the
            // second.
            CommonController.AddOnClickListener(vipImages[i], ReqLingqu, i*15+15);
        }
    }
    /// <summary>
    /// Sends an empty request; the returned level data is applied by ResStockGuanqia.
    /// </summary>
    public void ReqStockGuanqia()
    {
        JSONObject obj = new JSONObject();
        MyClient.ins.Send(MsgEnum.StockGetGKInfo, obj);
    }

    /// <summary>
    /// Checks progress first, then whether -guan is already in nowspecials. Only an unclaimed
    /// reward for a reached level is requested, with gk set to the negative level, matching how
    /// nowspecials stores claims.
    /// </summary>
    void ReqLingqu(int guan)
    {
        if(nowgk<guan)
        {
            CommonController.ShowPopNotice("完成第" + guan.ToString() + "关后可领取奖励！\n当前条件未达成！");
        }
        else if(nowgk>=guan)
        {
            if(nowspecials.Contains(-guan))
            {
                CommonController.ShowPopNotice("当前奖励已领取！");
            }
            else
            {
                StockSpecialPrizeInfos obj = new StockSpecialPrizeInfos();
                obj.gk = -guan;
                MyClient.ins.Send<StockSpecialPrizeInfos>(MsgEnum.StockGetSpecialPrize, obj);
            }
        }
    }

    /// <summary>
    /// Must run before ShowGuanqia or ResStockSpecialPrize, since both read info.
    /// </summary>
    public void ResStockGuanqia(JSONObject data)
    {
        info = data.DeserializeObject<StockGKInfo>();
        nowgk = info.gkinfo.nowgk;
        nowspecials = info.gkinfo.nowspecial;
        ShowGuanqia();
    }
    public void ResStockSpecialPrize(JSONObject data)
    {        
        StockSpecialPrizeInfos obj = data.DeserializeObject<StockSpecialPrizeInfos>();
        // Records the claim locally before refreshing, so ReqLingqu refuses a second click on the
        // same button.
        nowspecials.Add(obj.gk);
        ShowGuanqia();

        if (obj.prizes.Count != 0)
        {
            GetPrizeController.ShowView(true);
            GetPrizeController.UI.SetShow(obj.prizes);

            // The two milestone rewards, for levels 15 and 30, also call ReqSelfInfo on the
            // scenario selection UI.
            if (obj.gk == -15 || obj.gk == -30)
            {
                StockScenarioSelectionController.UI.ReqSelfInfo();
            }
        }
    }

    void ShowGuanqia()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            for (int j = 0; j < grid.GetChild(i).childCount-1; j++)
            {
                for (int k = 0; k < grid.GetChild(i).GetChild(j).childCount; k++)
                {
                    // The level index assumes 15 levels per section and 5 per panel. For example,
                    // section 1, panel 2, item 3 gives 15 + 10 + 3 = 28, which indexes
                    // info.normalPrize.
                    int guan = i * 15 + j * 5 + k;
                    grid.GetChild(i).GetChild(j).GetChild(k).GetComponent<StockCustomsItem>().UpdateUI(info.normalPrize[guan]);
                }
            }
        }
        for (int i = 0; i < awards.Count; i++)
        {
            // info.specialPrize needs at least as many entries as there are award buttons.
            awards[i].UpdateButton(info.specialPrize[i]);
        }
    }
}
