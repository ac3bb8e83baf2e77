/*
 * Shows a paged ranking window that slides in from the left and fetches rows from the server. Init
 * wires the children on first use, resets paging, starts the slide and requests the first page.
 * The day and type toggles change the filter and restart paging at zero, and the scroll view asks
 * for more rows through the same request. Each response appends rows, grows the grid from its
 * template row, fills only the new slots and moves nowCount forward, which becomes the offset of
 * the next request.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RedRankUI : WindowBase
{

    public List<RankInfo> infos = new List<RankInfo>();

    public Transform center;
    public Transform grid;
    public Transform daygrid;
    public Transform typegrid;

    public ScrollDragEvent sc;

    public RedRankItem item;
    public RedRankItem self;

    public GameObject rule;

    public Button ruleButton;
    public Button hideButton;
    public Button backButton;

    int nowCount = 0;

    List<RedRankInfo.RedRankInfoItem> items = new List<RedRankInfo.RedRankInfoItem>();

    int limit = 0;
    int type = 0;
    int TreasureType = 3;
    float speed = 2000;

    bool go;
    bool turn;
    bool isreqxxx;

    /// <summary>
    /// Moves center at speed units per second. go slides it right from -900 and snaps it to 0. turn
    /// slides it left, snaps it to -900 and hides the window.
    /// </summary>
    public void Update()
    {
        if (go)
        {
            if (center.localPosition.x < 0)
            {
                center.transform.localPosition = center.transform.localPosition + new Vector3(speed * Time.deltaTime, 0, 0);
            }
            else
            {
                go = false;
                center.transform.localPosition = Vector3.zero;
            }
        }

        if (turn)
        {
            if (center.localPosition.x >= -900)
            {
                center.transform.localPosition = center.transform.localPosition - new Vector3(speed * Time.deltaTime, 0, 0);
            }
            else
            {
                turn = false;
                center.transform.localPosition = new Vector3(-900, 0, 0);
                this.gameObject.SetActive(false);
            }
        }
    }

    public void Init()
    {
        // center is null only before the first Init, so the lookups and the scroll callback are
        // registered once.
        if (center == null)
        {
            FindGetChild();
            sc.Init(ReqRankInfo);
        }
        
        nowCount = 0;
        center.transform.localPosition = new Vector3(-900, 0, 0);
        go = true;
        turn = false;
        items.Clear();

        StartCoroutine(WaitReq());
    }

    void FindGetChild()
    {
        center = transform.Find("center").GetComponent<Transform>();
        sc = center.transform.Find("Image").Find("scroll").GetComponent<ScrollDragEvent>();
        grid = sc.transform.Find("grid");
        daygrid = center.transform.Find("daygrid");
        typegrid = center.transform.Find("typegrid");

        item = grid.Find("item").GetComponent<RedRankItem>();
        self = center.transform.Find("Image").Find("selfitem").GetComponent<RedRankItem>();
        rule = center.transform.Find("method").gameObject;

        // Each toggle passes its child index to SetLimit or SetType, so sibling order decides
        // which filter a toggle selects.
        for (int i = 0; i < daygrid.childCount; i++)
        {
            daygrid.GetChild(i).GetComponent<MyToggle>().AddOnChooseListener<int>(SetLimit, i);
        }

        for (int i = 0; i < typegrid.childCount; i++)
        {
            typegrid.GetChild(i).GetComponent<MyToggle>().AddOnChooseListener<int>(SetType, i);
        }
        ruleButton = center.transform.Find("Image").Find("Image").Find("Image").GetComponent<Button>();
        ruleButton.onClick.AddListener(OnClickRule);
        hideButton = center.transform.Find("bg").Find("back").GetComponent<Button>();
        hideButton.onClick.AddListener(HideWindow);
        backButton = rule.transform.Find("back").GetComponent<Button>();
        backButton.onClick.AddListener(OnClickBack);
    }

    IEnumerator WaitReq()
    {
        // Sends the first request one fixed-update step after Init instead of inside it.
        yield return new WaitForFixedUpdate();
        ReqRankInfo();
    }

    public void SetLimit(int a)
    {
        // Toggle index 0 gives limit 0, 1 gives -1, 2 gives 7, 3 gives -7, 4 gives 30 and 5 gives
        // -30. Any other index keeps the previous limit but still resets and re-requests.
        switch (a)
        {
            case 0:
                {
                    limit = 0;
                    break;
                }
            case 1:
                {
                    limit = -1;
                    break;
                }
            case 2:
                {
                    limit = 7;
                    break;
                }
            case 3:
                {
                    limit = -7;
                    break;
                }
            case 4:
                {
                    limit = 30;
                    break;
                }
            case 5:
                {
                    limit = -30;
                    break;
                }
        }

        items.Clear();
        nowCount = 0;
        ReqRankInfo();
    }

    public void SetType(int a)
    {
        switch (a)
        {
            case 0:
                {
                    type = (int)GameType.Gold;
                    break;
                }
            case 1:
                {
                    type = (int)GameType.Ingot;
                    break;
                }
            case 2:
                {
                    type = (int)GameType.Free;
                    break;
                }
        }

        items.Clear();
        nowCount = 0;
        ReqRankInfo();
    }

    /// <summary>
    /// nowCount is the number of rows already held, sent as the offset of the next page. ShowLog is
    /// switched on here and switched off again in ResRankInfo.
    /// </summary>
    public void ReqRankInfo()
    {
        JSONObject j = new JSONObject();

        j.AddField("nowCount", nowCount);
        j.AddField("limit", limit);
        j.AddField("type", type);

        MyClient.ins.Send(MsgEnum.RedGetRankInfo, j);
        CommonController.ShowLog(true, false);
    }

    public void ResRankInfo(JSONObject data)
    {
        CommonController.ShowLog(false, false);
        RedRankInfo info = data.DeserializeObject<RedRankInfo>();

        // An empty page shows the notice but still runs the code below, so after a filter change
        // that returns no data, every row is hidden.
        if (info.items != null && info.items.Count == 0)
        {
            CommonController.ShowMessage("已全部加载", 2);
        }

        if (info.items == null || info.selfInfo == null)
        {
            return;
        }

        items.AddRange(info.items);

        // Clones the template row until the grid has one slot per row. The template is itself a
        // grid child, so 20 rows with 1 child add 19 clones.
        int itemsCount = items.Count - grid.childCount;
        for (int i = 0; i < itemsCount; i++)
        {
            Component c = Instantiate(this.item);
            c.transform.SetParent(grid);
            c.transform.localScale = Vector3.one;
        }
        // Starts at the old nowCount, so earlier rows stay as they are. Slots past the end of
        // items, left over from a longer list before a filter change, are hidden.
        for (int i = nowCount; i < grid.childCount; i++)
        {
            if (i < items.Count)
            {
                grid.GetChild(i).GetComponent<RedRankItem>().UpdateUI(items[i]);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        nowCount = items.Count;

        self.UpdateUI(info.selfInfo);

        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
      
    }

    public void OnClickRule()
    {
        rule.SetActive(true);
    }

    public void OnClickBack()
    {
        rule.SetActive(false);
    }
}
