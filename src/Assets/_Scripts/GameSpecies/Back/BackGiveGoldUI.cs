/*
 * Drives a transfer panel that sends card or gold transfers and pages through the transfer
 * history. Awake binds the controls and wires the buttons. OnEnable, SetNowGame, OnChooseDay and
 * the search buttons reset the shared paging state (nowCount, recordData and the grid rows) and
 * then call ReqParticus; its reply is appended and drawn by ResParticulars. A transfer first runs
 * OnClickSureGive for input checks and a confirmation popup, then SureGive to build and send the
 * message. ResGiveGold adjusts the local balance and reloads the history from the first record.
 * Access depends on GameManager.user.isManager: level 6 and above can name the payer, choose card
 * or gold, and search other IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class BackGiveGoldUI : MonoBehaviour {
    /// <summary>
    /// Gold units per card for players. It is shown in the notice text, used by SureGive to turn a
    /// player's card count into gold, and used to show the remaining balance in cards, e.g. 2720000
    /// gold shows as 2.
    /// </summary>
    public const long oneKa=1360000;
    private Text sumText_t;
    private Text notice_t;
    private InputField countInputField_t;
    private InputField toInputField_t;
    private InputField fromInputField_t;
    private InputField remark_t;
    private MyToggle kaorgold_t;
    private Text kaorgoldtext_t;
    private Text can_t;
    /// <summary>
    /// 0卡1金币
    /// </summary>
    private int isGold=0;

    public ScrollDragEvent scroll;
    private Transform close_t;
    private InputField findInputField_t;
    /// <summary>
    /// Day filter sent as "day" with every record request; only OnChooseDay sets it, and resets
    /// keep it.
    /// </summary>
    private int daySql;
    /// <summary>
    /// 大表格
    /// </summary>
    public Transform grid;
    /// <summary>
    /// Count of records already received, sent as the paging offset; it returns to 0 whenever the
    /// list is rebuilt from the start.
    /// </summary>
    private int nowCount;
    /// <summary>
    /// 要复制玩家条
    /// </summary>
    public BackGiveGoldItem item;

    /// <summary>
    /// 游戏种类
    /// </summary>
    int nowGame = 1;
    /// <summary>
    /// Every record loaded so far, in arrival order; row i of grid shows recordData[i].
    /// </summary>
    private List<JSONObject> recordData = new List<JSONObject>();
    /// <summary>
    /// Called from Awake, so every control used by later handlers is bound before the first
    /// OnEnable.
    /// </summary>
    private void FindChild()
    {
        sumText_t = Tool.FindFormatLocal(transform, "sumText").GetComponent<Text>();
        countInputField_t = Tool.FindFormatLocal(transform, "center/count/countInputField").GetComponent<InputField>();
        toInputField_t = Tool.FindFormatLocal(transform, "center/to/toInputField").GetComponent<InputField>();
        fromInputField_t = Tool.FindFormatLocal(transform, "center/from/fromInputField").GetComponent<InputField>();
        remark_t = Tool.FindFormatLocal(transform, "center/remark").GetComponent<InputField>();
        kaorgoldtext_t = Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldtext").GetComponent<Text>();
        kaorgold_t = Tool.FindFormatLocal(transform, "center/kaorgold").GetComponent<MyToggle>();

        // The gold button passes 0 and the card button passes 1.
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldbg/gold"), OnClickKaOrGold,0);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/kaorgold/kaorgoldbg/ka"), OnClickKaOrGold, 1);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/sureGive"), OnClickSureGive);
        // Below level 6 the whole payer row is hidden, and SureGive takes the payer from the
        // current user instead.
        fromInputField_t.transform.parent.gameObject.SetActive(GameManager.user.isManager >= 6);
        //管理员只有6才能选择卡金币
        kaorgold_t.enabled = GameManager.user.isManager >= 6;

        notice_t = Tool.FindFormatLocal(transform, "center/kaorgold/notice").GetComponent<Text>();
        notice_t.text = "一卡=" + oneKa.ToString() + "金币";

        can_t = Tool.FindFormatLocal(transform, "center/can").GetComponent<Text>();
    }
    public void OnClickKaOrGold(int type)
    {
        //隐藏选择框
        kaorgold_t.JustHide();
        // The selector is closed before this check, so a level-0 user still sees it close before
        // the message appears.
        if(GameManager.user.isManager == 0)
        {
            CommonController.ShowMessage("玩家只支持转卡功能");
            return;
        }
        isGold = type == 1 ? 0 : 1;//按钮：0金币 1卡（isGold：0卡 1金币）
        kaorgoldtext_t.text = type == 1 ? "转卡" : "转金币";
    }

    public void OnClickSureGive()
    {
        // Checks run in this order and stop at the first failure; only level 6 and above must fill
        // in the payer.
        if(GameManager.user.isManager >= 6)
        {
            if (string.IsNullOrEmpty(fromInputField_t.text))
            {
                CommonController.ShowMessage("请输入付款人ID");
                return;
            }
        }
        if (string.IsNullOrEmpty(toInputField_t.text))
        {
            CommonController.ShowMessage("请输入收款人ID");
            return;
        }
        if(toInputField_t.text== GameManager.user.uid.ToString())
        {
            CommonController.ShowMessage("不能给自己转账");
            return;
        }
        if (string.IsNullOrEmpty(countInputField_t.text))
        {
            CommonController.ShowMessage("请输入转账金额");
            return;
        }
        // The receiver is already known to be non-empty here, so an empty payer field never
        // matches it.
        if (fromInputField_t.text == toInputField_t.text)
        {
            CommonController.ShowMessage("付款人和收款人不能是同一个");
            return;
        }
        // Both popups pass SureGive as the confirm callback, so nothing is sent until the user
        // confirms.
        if(GameManager.user.isManager >= 6)
        {
            CommonController.ShowPopUp("是否将" + MyText.SetBlue(countInputField_t.text) + "卡从： " + MyText.SetBlue(fromInputField_t.text)+"转账到"+ MyText.SetBlue(toInputField_t.text), SureGive);
        }
        else
        {
            CommonController.ShowPopUp("是否将" + MyText.SetBlue(countInputField_t.text) + "卡 转给： " + MyText.SetBlue(toInputField_t.text), SureGive);
        }
    }
    void SureGive()
    {
        // The sign is only checked after confirmation, so zero or negative amounts still reach the
        // popup.
        long count = long.Parse(countInputField_t.text);
        if (count <= 0)
        {
            CommonController.ShowMessage("请输入正数转账金额");
            return;
        }
        JSONObject json = new JSONObject();
        //代理平台之间调用
        if (GameManager.user.isManager >= 6)
        {
            json.AddField("fromUID", fromInputField_t.text);
        }
        //玩家那边调用
        else
        {
            json.AddField("fromUID", GameManager.user.uid);
        }
        json.AddField("toUID", toInputField_t.text);
        // Card amounts are converted to gold before sending, at a rate that depends on level. A
        // player sending 2 cards sends 2 × 1360000 = 2720000; a manager sending 2 cards sends 2 ×
        // BackUI.oneKaGold = 22000000. Gold amounts (isGold 1) are sent unchanged.
        if (isGold == 0)//按卡转账
        {
            if (GameManager.user.isManager >= 6)
            {
                count *= BackUI.oneKaGold;
            }
            else
            {
                count *= oneKa;
            }

        }
        json.AddField("count", count);
        json.AddField("remark", remark_t.text);
        MyClient.ins.Send(MsgEnum.GiveGold, json);
    }
    #region 通用查看记录窗口
    /// <summary>
    /// Registers ReqParticus with the scroll component, so further pages can be requested at the
    /// current nowCount offset. Unity runs Awake before the first OnEnable, so findInputField_t and
    /// can_t are bound before they are used.
    /// </summary>
    private void Awake()
    {
        FindChild();
        scroll.Init(ReqParticus);
        //就是为了跟其他搜索框一样的，所以就没有提前写入公共代码
        findInputField_t = Tool.FindFormatLocal(transform, "findInputField").GetComponent<InputField>();
        findInputField_t.onEndEdit.AddListener(OnEndEditor);
        close_t = Tool.FindFormatLocal(transform, "findInputField/close");
        close_t.gameObject.SetActive(false);
        Tool.AddOnClick(close_t, OnClickClose);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "findInputField/findButton"), OnClickFind);

        // Only level 6 and above see the search box; ReqParticus ignores it for lower levels
        // anyway.
        findInputField_t.gameObject.SetActive(GameManager.user.isManager >= 6);
    }
    //输入者结束cc
    private void OnEndEditor(string str)
    {
        // The clear button stays visible only while the search box holds text.
        close_t.gameObject.SetActive(!string.IsNullOrEmpty(str));
    }

    /// <summary>
    /// Resets to the first page: rows are hidden, the offset becomes 0 and the cached records are
    /// dropped.
    /// </summary>
    private void HideAll()
    {
        nowCount = 0;
        HideChild();
        recordData.Clear();
    }
    /// <summary>
    /// 模拟搜索按钮
    /// </summary>
    public void OnClickFind()
    {
        if (string.IsNullOrEmpty(findInputField_t.text))
        {
            CommonController.ShowMessage("请输入要查询的ID");
            return;
        }
        // Same reset as HideAll, done before page one is requested for the searched ID.
        HideChild();
        recordData.Clear();
        nowCount = 0;
        ReqParticus();
    }
    /// <summary>
    /// 清空输入框
    /// </summary>
    public void OnClickClose()
    {
        findInputField_t.text = "";
        close_t.gameObject.SetActive(false);
        // Reuses OnEnable to reset the list and reload it without a filter.
        OnEnable();
    }
    private void OnEnable()
    {
        // This runs every time the panel is shown, so the history always restarts from page one
        // with the search text cleared before the request.
        HideAll();        
        findInputField_t.text = "";
        ReqParticus();
        // Shows the balance in cards as gold divided by oneKa in double arithmetic, so 2040000
        // gold shows as 1.5.
        can_t.text = "  当前剩余可转："+(GameManager.user.gold / (double)oneKa).ToString();
    }
    private void Start()
    {
    }
    /// <summary>
    /// 模拟游戏按钮
    /// </summary>
    /// <param name="i"></param>
    public void SetNowGame(int i)
    {
        // Changing the game resets and reloads through OnEnable, which also clears the search.
        nowGame = i;
        OnEnable();
    }
    public void OnChooseDay(int day)
    {
        print("choose   " + day);
        HideChild();
        recordData.Clear();
        // The day is stored before the request, so page one already uses it.
        daySql = day;
        nowCount = 0;
        ReqParticus();
    }
    #endregion
    public void ReqParticus()
    {
        print("sendReq");
        CommonController.ShowLog();
        JSONObject json = new JSONObject();
        // Users below level 6 can only query their own records.
        if (GameManager.user.isManager < 6)//如果是总代而且有传入 传Id有问题 只能传userid 
        {
            json.AddField("uid", GameManager.user.uid);
        }
        else
        {
            long uid;
            if (!string.IsNullOrEmpty(findInputField_t.text))
            {
                // Non-numeric search text aborts the request and hides the loading indicator that
                // was shown above.
                if (!long.TryParse(findInputField_t.text, out uid))
                {
                    CommonController.ShowLog(false);
                    CommonController.ShowMessage("请输入要查询的ID", 2);
                    return;
                }
                json.AddField("uid", uid);
            }
            else//代理平台，且没有指定ID时
            {
                // -1 requests records without an ID filter, and the summary line is replaced by a
                // hint text.
                json.AddField("uid", -1);
                sumText_t.text = "查询指定账户时展示汇总信息";

            }
        }
        json.AddField("nowCount", nowCount);
        json.AddField("day", daySql);
        json.AddField("gameType", nowGame);
        MyClient.ins.Send(MsgEnum.GetGiveGoldRecord, json);
    }
    /// <summary>
    /// Appends one page to the cache and redraws the grid, reusing existing rows and creating only
    /// the missing ones.
    /// </summary>
    public void ResParticulars(JSONObject data)
    {
        List<JSONObject> d = data.ToArrayJson();
        CommonController.ShowLog(false);
        // A reply that serialises as "null" ends paging; the current rows and the offset stay as
        // they are.
        if ("null" == data.ToString())
        {
            CommonController.ShowMessage("暂时没有更多记录");
            return;
        }
        //更新当前数量
        nowCount += d.Count;

        //添加数据
        recordData.AddRange(d);
        //更新表格
        //补充个数
        int count = recordData.Count - grid.childCount;
        // Creates rows only for the shortfall: 25 records with 20 rows creates 5, while 10 records
        // with 20 rows creates none.
        for (int i = 0; i < count; i++)
        {
            Component obj = GameObject.Instantiate(item);
            obj.transform.SetParent(grid);
            obj.transform.localScale = Vector3.one;
        }
        //更新数据
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < recordData.Count)
            {
                grid.GetChild(i).GetComponent<BackGiveGoldItem>().UpdateUI(recordData[i]);
            }
            else
            {
                // Surplus rows are hidden, which matters after a reset leaves more rows than the
                // new result has.
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        //重置位置
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }

    //隐藏所有Json容器
    private void HideChild()
    {
        // Rows are hidden rather than destroyed, so later pages reuse them.
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
    }
    //转账成功
    public void ResGiveGold(JSONObject msg)
    {
        // Every success message shows the notice, but the balance is only reduced when the current
        // user was the payer; count is subtracted from gold as received.
        CommonController.ShowMessage("转账成功");
        if (msg.GetInt64("fromUID") == GameManager.user.uid)
        {
            long count = msg.GetInt64("count");
            GameManager.user.gold -= count;//在本地减去积分
            can_t.text = "  当前剩余可转：" + (GameManager.user.gold / (double)oneKa).ToString();
        }
        // The history restarts from the first page, so the new transfer is listed.
        HideAll();
        ReqParticus();
    }

    /// <summary>
    /// Fills the summary line from server totals. Sums are divided by BackUI.oneKaGold using
    /// integer division, so 25000000 gold shows as 2 cards and the remainder is dropped.
    /// </summary>
    public void ResSumInfo(JSONObject data)
    {
        long sumGive = data.GetInt64("sumGive");
        long sumGet = data.GetInt64("sumGet");
        long giveCount = data.GetInt64("giveCount");
        long getCount = data.GetInt64("getCount");
        sumText_t.text = "总转出条数：" + giveCount.ToString() + " 总计："+ (sumGive / BackUI.oneKaGold).ToString() + "卡 " +
            "总被转入条数：" + getCount.ToString() + " 总计：" + (sumGet / BackUI.oneKaGold).ToString() + "卡";
    }
}
