/*
 * Drives the buy and sell dialog in two modes, chosen by StockGameController.UI.IsGame. In game
 * mode, a panel of preset share counts is placed under the buy or sell button, and picking or
 * typing a count submits at once through OnClickCount. Otherwise, a form shows the stock code and
 * current price and lets the player set a count by typing, stepping by 100, or choosing all, half
 * or a third; OnClickDeal then submits it. Before ReqClick, a buy must have price times count
 * within chibi, and a sell must have count within nowCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockDeal : WindowBase {
    public GameObject game;
    public GameObject simulate;
    public InputField jyCount;
    public InputField daima;
    public InputField jiage;
    public InputField dealCount;
    public Text title;
    public MyToggle all;
    public MyToggle er;
    public MyToggle san;
    public Button button01;
    public Button button02;
    public Button button03;
    public Button button04;
    public Button jianButton;
    public Button addButton;
    public Button dealButton;
    public Button backButton;
    /// <summary>
    /// 1 for buy and 2 for sell; set by SetDeal and read by every check.
    /// </summary>
    int buttonType;
    /// <summary>
    /// Share count being edited, mirrored into StockGameController.UI through dealcount or
    /// SetDealCount.
    /// </summary>
    int count;

    void FindGetChild()
    {
        game = transform.Find("game").gameObject;
        simulate = transform.Find("zhengshi").gameObject;
        jyCount = transform.Find("game").Find("count").GetComponent<InputField>();
        jyCount.onEndEdit.AddListener(SetJyCount);
        daima = simulate.transform.Find("daima").Find("InputField").GetComponent<InputField>();
        jiage = simulate.transform.Find("xianjia").Find("InputField").GetComponent<InputField>();
        dealCount = simulate.transform.Find("count").Find("InputField").GetComponent<InputField>();
        dealCount.onEndEdit.AddListener(SetDealCount);
        title = simulate.transform.Find("bg").Find("title").Find("Text").GetComponent<Text>();
        all = simulate.transform.Find("choosecount").Find("all").GetComponent<MyToggle>();
        // The toggles pass 1, 2 or 3 to ChooseCount as a divisor: all, half or a third.
        all.AddOnChooseListener(ChooseCount, 1);
        er = simulate.transform.Find("choosecount").Find("er").GetComponent<MyToggle>();
        er.AddOnChooseListener(ChooseCount, 2);
        san = simulate.transform.Find("choosecount").Find("san").GetComponent<MyToggle>();
        san.AddOnChooseListener(ChooseCount, 3);
        button01 = transform.Find("game").Find("button01").GetComponent<Button>();
        // Preset counts of 100, 500, 2000 and 10000 shares submit directly, with no further
        // multiple-of-100 check.
        CommonController.AddOnClickListener(button01, OnClickCount, 100);
        button02 = transform.Find("game").Find("button02").GetComponent<Button>();
        CommonController.AddOnClickListener(button02, OnClickCount, 500);
        button03 = transform.Find("game").Find("button03").GetComponent<Button>();
        CommonController.AddOnClickListener(button03, OnClickCount, 2000);
        button04 = transform.Find("game").Find("button04").GetComponent<Button>();
        CommonController.AddOnClickListener(button04, OnClickCount, 10000);
        jianButton = simulate.transform.Find("count").Find("jian").GetComponent<Button>();
        // 1 steps the count down by 100 and 2 steps it up.
        CommonController.AddOnClickListener(jianButton, AddOrSubtract, 1);
        addButton = simulate.transform.Find("count").Find("jia").GetComponent<Button>();
        CommonController.AddOnClickListener(addButton, AddOrSubtract, 2);
        dealButton = simulate.transform.Find("deal").GetComponent<Button>();
        dealButton.onClick.AddListener(OnClickDeal);
        backButton = simulate.transform.Find("bg").Find("back").GetComponent<Button>();
        backButton.onClick.AddListener(HideWindow);

    }

    /// <summary>
    /// 打开交易界面
    /// </summary>
    /// <param name="type">type为1是购买；type为2是卖出</param>
    public void SetDeal(int type)
    {
        if (jyCount == null)
        {
            FindGetChild();
        }
        buttonType = type;
        game.SetActive(StockGameController.UI.IsGame);
        simulate.SetActive(!StockGameController.UI.IsGame);
        if (StockGameController.UI.IsGame)
        {
            if (type == 1)
            {
                // Aligns the preset panel horizontally with the button that opened it, keeping the
                // panel's own height.
                game.transform.position = new Vector3(StockGameController.UI.mrbutton.transform.position.x, game.transform.position.y);
            }
            if (type == 2)
            {
                game.transform.position = new Vector3(StockGameController.UI.mcbutton.transform.position.x, game.transform.position.y);
            }
        }
        else
        {
            if (type == 1)
            {
                title.text = "买 入";
            }
            if (type == 2)
            {
                title.text = "卖 出";
            }
            // Resets the form and the controller's count to zero and clears the toggles, so
            // nothing carries over from the previous deal.
            daima.text = StockGameController.UI.stockid.ToString();
            jiage.text = StockGameController.UI.xianjia.ToString();
            dealCount.text = "";
            count = 0;
            StockGameController.UI.dealcount = 0;
            all.JustHide(true);
            er.JustHide(true);
            san.JustHide(true);
        }
    }

    void SetJyCount(string str)
    {
        // Submitting an empty field closes the dialog without a deal.
        if (string.IsNullOrEmpty(str))
        {
            HideWindow();
            return;
        }
        try
        {
            count = int.Parse(str);
            // Zero and negative multiples such as -200 pass this test and are caught by the next
            // one.
            if (count % 100 != 0)
            {
                CommonController.ShowMessage("您输入的数据不是 100 的倍数，请重新输入！", 2);
                HideWindow();
                return;
            }
            if (count <= 0)
            {
                CommonController.ShowMessage("您输入的数据小于最低股数，请重新输入！", 2);
                HideWindow();
                return;
            }
            OnClickCount(count);
        }
        catch (System.Exception)
        {
            // Unparsable text only shows a message, and unlike the other failures the dialog stays
            // open.
            CommonController.ShowMessage("输入格式错误", 2f);
        }
        
    }

    /// <summary>
    /// Shared submit for the preset buttons and typed game counts. It pushes the count to the
    /// controller, checks funds or holdings, and closes the dialog whether or not a request went
    /// out. For example, a price of 12.5 and a count of 500 need at least 6250 chibi.
    /// </summary>
    void OnClickCount(int count)
    {
        StockGameController.UI.SetDealCount(count);
        if (buttonType == 1)
        {
            if (StockGameController.UI.xianjia * count <= StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.chibi)
            {
                StockGameController.UI.ReqClick(buttonType);
            }
            else
            {
                CommonController.ShowMessage("余额不足，无法购买！", 2);
            }
        }
        if (buttonType == 2)
        {
            if (count <= StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.nowCount)
            {
                StockGameController.UI.ReqClick(buttonType);
            }
            else
            {
                CommonController.ShowMessage("持股不足，无法卖出！", 2);
            }
        }
        HideWindow();
    }

    void SetDealCount(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            // An empty field leaves the current count untouched.
            return;
        }
            count = int.Parse(str);
            // An invalid count clears the field, the stored count and the toggles, so the form
            // shows no partial choice.
            if (count % 100 != 0)
            {
                CommonController.ShowMessage("您输入的数据不是 100 的倍数，请重新输入！", 2);
                all.JustHide(true);
                er.JustHide(true);
                san.JustHide(true);
                count = 0;
                dealCount.text = "";
                return;
            }
            if (count <= 0)
            {
                CommonController.ShowMessage("您输入的数据小于最低股数，请重新输入！", 2);
                all.JustHide(true);
                er.JustHide(true);
                san.JustHide(true);
                count = 0;
                dealCount.text = "";
                return;
            }
            // A valid count only updates dealcount; nothing is sent until OnClickDeal.
            StockGameController.UI.dealcount = count;
    }

    void AddOrSubtract(int type)
    {
        // Any manual step clears the all/half/third toggles, because the count no longer matches
        // them.
        all.JustHide(true);
        er.JustHide(true);
        san.JustHide(true);
        if (type == 1)
        {
            // The form keeps only multiples of 100, so stepping down stops at 0.
            if (count > 0)
            {
                count -= 100;
                dealCount.text = count.ToString();
                StockGameController.UI.SetDealCount(count);
            }
            else
            {
                CommonController.ShowMessage("当前已是最小股数，无法再减！", 2);
                return;
            }
        }
        if (type == 2)
        {
            if (buttonType == 1)
            {
                // A buy step is allowed only if the next 100 shares are affordable. With a price
                // of 12.5, chibi of 5000 and a count of 300, the step to 400 is allowed because
                // 400 × 12.5 = 5000.
                if (StockGameController.UI.xianjia * (count + 100) <= StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.chibi)
                {
                    count += 100;
                    dealCount.text = count.ToString();
                    StockGameController.UI.SetDealCount(count);
                }
                else
                {
                    CommonController.ShowMessage("你的余额不足，无法添加更多股数！", 2);
                    return;
                }
            }
            if (buttonType == 2)
            {
                // A sell step cannot go past the shares held.
                if (count + 100 <= StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.nowCount)
                {
                    count += 100;
                    dealCount.text = count.ToString();
                    StockGameController.UI.SetDealCount(count);
                }
                else
                {
                    CommonController.ShowMessage("你已选择全部股数，无法添加更多股数！", 2);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// type divides the available amount, and the int cast rounds down to whole lots of 100.
    /// </summary>
    void ChooseCount(int type)
    {
        if (buttonType == 1)
        {
            
            double chibi = StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.chibi;

            float mony = StockGameController.UI.xianjia;
            // Example: chibi 10000, price 12.5 and half give 10000 / 12.5 = 800 shares, then 8
            // lots, divided by 2 is 4, so 400 shares.
            count = (int)(chibi / mony / 100 / (float)type)*100;
            StockGameController.UI.dealcount = count;
            dealCount.text = count.ToString();
        }
        else if (buttonType == 2)
        {
            double nowcount = StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.nowCount;
            // Example: 1000 shares held and a third give 1000 / 3 / 100 ≈ 3.33 lots, truncated to
            // 3, so 300 shares.
            count = (int)(nowcount / (float)type/100)*100;
            StockGameController.UI.dealcount = count;
            dealCount.text = count.ToString();
        }
    }

    /// <summary>
    /// Re-validates because count may come from typing, stepping or the toggles. Any failure keeps
    /// the dialog open; a sent buy or sell request closes it.
    /// </summary>
    void OnClickDeal()
    {
        if (count % 100 != 0)
        {
            CommonController.ShowMessage("您输入的数据不是 100 的倍数，请重新输入！", 2);
            return;
        }
        if (count <= 0)
        {
            CommonController.ShowMessage("您输入的数据小于最低股数，请重新输入！", 2);
            return;
        }
        if (buttonType == 1)
        {
            if (StockGameController.UI.xianjia * count <= StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.chibi)
            {
                StockGameController.UI.ReqClick(buttonType);
            }
            else
            {
                CommonController.ShowMessage("余额不足，无法购买！", 2);
                return;
            }
        }
        if (buttonType == 2)
        {
            if (count <= StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.nowCount)
            {
                StockGameController.UI.ReqClick(buttonType);
            }
            else
            {
                CommonController.ShowMessage("持股不足，无法卖出！", 2);
                return;
            }
        }
        HideWindow();
    }
}
