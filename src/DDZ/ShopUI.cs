/*
 * Main shop window and the handler for the shop's server replies. Awake finds the children and
 * starts with the scroll list visible and both grids hidden; OnClick then shows one page of
 * buygrid. ShopRedItem stores a withdrawal amount in txcost for ReqTixian. ResCz, ResShopBuy,
 * ResTiXian and OnResOrder apply results to GameManager.user, refresh the gold label and the hall
 * or game views, and show prize or notice popups.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


    public class ShopUI : WindowBase
    {

        public Transform grid;
        public Transform buygrid;
        public Transform scroll;

        public Text goldText;

        public Button addgoldButton;
        public Button addingotButton;
        public Button addzuanshiButton;
        public Button duiredButton;
        public Button sureButton;
        public Button noButton;
        public Button backButton;

    public string svAddress = "http://game.example/api/ResultNotifyPage.aspx";
    public string postUrl = "http://game.example/API/Pay_NewOrder.ashx";
    public string buyUrl = "http://shop.example/pay/demo.aspx?uid=";

    /// <summary>
    /// 提现金额
    /// </summary>
    public int txcost;
    private void Awake()
        {
            FindGetChild();


            grid.gameObject.SetActive(false);
            buygrid.gameObject.SetActive(false);
            scroll.gameObject.SetActive(true);
        }

        private void FindGetChild()
        {
            // The grid check makes repeat calls skip the lookups, so the back listener is added
            // only once.
            if (grid == null)
            {
                grid = transform.Find("grid");
                buygrid = transform.Find("buygrid");
                scroll = transform.Find("scroll");
                goldText = transform.Find("caichan").Find("gold").Find("Text").GetComponent<Text>();
                backButton = transform.Find("bg").Find("back").GetComponent<Button>();
                backButton.onClick.AddListener(HideWindow);
            }
        }
        /// <summary>
        /// 切换商城购买页
        /// </summary>
        /// <param name="type">
        /// type 1   商城  购买金币
        /// type 2   商城  购买红包
        /// type 3   商城  购买钻石
        /// type 4   商城  购买道具
        /// type 5   排行榜 兑换话费    弃用
        /// </param>
        public void OnClick(int type)
        {
            // Every page is hidden first; type n then shows child n - 1, so type 3 shows the third
            // child, and any value outside 1 to 5 leaves all pages hidden.
            for (int i = 0; i < buygrid.childCount; i++)
            {
                buygrid.GetChild(i).gameObject.SetActive(false);
            }

            switch (type)
            {
                case 1:
                    buygrid.GetChild(0).gameObject.SetActive(true);
            break;
            case 2:
                buygrid.GetChild(1).gameObject.SetActive(true);
            break;

            case 3:
                buygrid.GetChild(2).gameObject.SetActive(true);
            break;

            case 4:
                buygrid.GetChild(3).gameObject.SetActive(true);
            break;

            case 5:
                buygrid.GetChild(4).gameObject.SetActive(true);
            break;
    }
        }

        public void OnClickMessage()
        {
            ShopPlayerController.ShowView(true);
        }
        public void OnClickBuyRecord()
        {
            ShopBuyRecordController.ShowView(true);
            // Shows the record window before asking it to load its entries.
            ShopBuyRecordController.UI.ReqChild();
        }
    /// <summary>
    /// 充值回调
    /// </summary>
    /// <param name="data"></param>
    public static void ResCz(JSONObject data)
    {
        CommonController.ShowLog(false);
        CZInfo info = data.DeserializeObject<CZInfo>();
        PrizeInfo prize = new PrizeInfo();
        // Type 99 matches the type ShopVipItem puts in its payment link. Such a reply is shown as
        // a prize of type 2; in the hall a fresh self-info request is sent, while in an MJ room
        // the local player's seat is marked VIP.
        if (info.type == 99)
        {
            prize.type = 2;
            if (RoomInfo.type == (int)GameType.Hall)
            {
                CommonController.ShowLog(true);
                JSONObject json = new JSONObject();
                MyClient.ins.Send(MsgEnum.getSelfInfo, json);
            }
            else if (RoomInfo.type == (int)GameType.MJ)
            {
                StockGameController.UI.FindPlayerByID(GameManager.user.uid).info.isVip = 1;
                StockGameController.UI.FindPlayerByID(GameManager.user.uid).vip.gameObject.SetActive(true);
            }
        }
        else
        {
            prize.type = info.type;
        }
        prize.count = info.count;
        Debug.Log("info.type:   " + info.type + "  info.count:   " + info.count);
        GetPrizeController.ShowView(true);
        GetPrizeController.UI.SetShow(prize);
        // This handler is static, so the gold label is refreshed only when a shop window instance
        // exists.
        if (ShopController.UI != null)
            ShopController.UI.UpdateGold();

        // Room type 0 is checked here as a raw number rather than through GameType.
        if (RoomInfo.type == 0)
            MyClient.ins.Send(MsgEnum.GetCanBuyFirstAndEveryDay, null);
    }
    public void ResShopBuy(JSONObject data)
    {
        CommonController.ShowLog(false);
        ShopByInfo info = data.DeserializeObject<ShopByInfo>();

        // thingType 1 spends ingots and stores the next time from the reply. In a PDK or JJDDZ
        // room the local seat gets its shown gold plus info.cost, together with the new ingot
        // total.
        if (info.thingType == 1)
        {
            GameManager.user.jpqTime = info.nextTime;
            GameManager.user.ingot -= info.cost;
            UpdateGold();
            switch (RoomInfo.type)
            {
                case (int)GameType.Hall:
                    HallController.UI.UpdateSelf();
                    break;
                case (int)GameType.PDK:
                    PDKGameController.UI.FindPlayerByID(info.uid).UpdateGoldOrScore(PDKGameController.UI.FindPlayerByID(info.uid).info.gold + info.cost, 0, GameManager.user.ingot);
                    break;
                case (int)GameType.JJDDZ:
                    DZGameController.UI.FindPlayerByID(info.uid).UpdateGoldOrScore(DZGameController.UI.FindPlayerByID(info.uid).info.gold + info.cost, 0, GameManager.user.ingot);
                    break;
            }
        }
        else if (info.thingType == 2)
        {
            // thingType 2 is the fragment exchange from ShopRedItem: fragments are reduced by
            // info.cost and the prize popup shows info.count.
            GameManager.user.redChip -= info.cost;
            GetPrizeController.ShowView(true);
            PrizeInfo pz = new PrizeInfo();
            pz.type = 2;
            pz.count = info.count;
            GetPrizeController.UI.SetShow(pz);
            UpdateGold();
        }
        else if (info.thingType == 3)
        {
            // thingType 3 buys red-packet rain entry tickets with ingots and reports the remaining
            // count from the reply.
            GameManager.user.ingot -= info.cost;
            UpdateGold();
            if (RoomInfo.type == 0)
                HallController.UI.UpdateSelf();
            CommonController.ShowPopNotice("购买红包雨入场卷成功，\n剩余入场卷：" + MyText.SetBlue(info.leftOpenRedCount.ToString()));
            switch (RoomInfo.type)
            {
                case (int)GameType.Hall:
                    HallController.UI.UpdateSelf();
                    break;
                case (int)GameType.PDK:
                    PDKGameController.UI.FindPlayerByID(info.uid).UpdateGoldOrScore(GameManager.user.gold, 0, GameManager.user.ingot);
                    break;
                case (int)GameType.JJDDZ:
                    DZGameController.UI.FindPlayerByID(info.uid).UpdateGoldOrScore(GameManager.user.gold, 0, GameManager.user.ingot);
                    break;
            }
        }
    }
    public void ResTiXian(JSONObject data)
    {
        int rmb = data.GetInt("rmb");
        // Deducts the amount the server confirms, not txcost.
        GameManager.user.redChip -= rmb;
        HallController.UI.UpdateSelf();
        CommonController.ShowPopNotice("提现申请成功！\n请在福利-提现记录中查看！");
    }
    public void UpdateGold()
        {
            goldText.text = GameManager.user.gold.ToString();
        }
        /// <summary>
        /// 确认兑换
        /// </summary>
        public void ReqTixian()
        {
            JSONObject data = new JSONObject();
            // txcost is whatever ShopRedItem.OnClickTX last stored; it stays 0 if no withdrawal
            // tile was chosen.
            data.AddField("rmb", txcost);
            MyClient.ins.Send(MsgEnum.FLTixianApply, data);
        }

        #region  购买
        public void OnClickBuy(int count)
        {
            // buyUrl already ends with the uid parameter name, so the id and count are appended
            // directly.
            string url = buyUrl + GameManager.user.uid.ToString() + "&count=" + count.ToString();
            Debug.Log(url);
            Application.OpenURL(url);
            CommonController.ShowMessage("正在跳转，请勿操作");
            HallController.UI.WaitUpdateInfo();
        }

    #endregion


    #region 充值

    /// <summary>
    /// Parses a Unix time in seconds. Appending seven zeros multiplies by 10^7 to get
    /// 100-nanosecond ticks, so "60" becomes 600000000 ticks, one minute after the local-time
    /// epoch. Non-numeric text makes long.Parse throw.
    /// </summary>
    public static DateTime GetTime(string timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }
        public static long GetTimeStamp(bool bflag = true)
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long ret;
            if (bflag)
                ret = Convert.ToInt64(ts.TotalSeconds);
            else
                ret = Convert.ToInt64(ts.TotalMilliseconds);
            return ret;
        }

    public void OnResOrder(JSONObject data)
    {
        ShopOrderInfo info = data.DeserializeObject<ShopOrderInfo>();
        // The numeric pay type from the reply is cast to PayType; only tzfbsm and tzfbh5 open the
        // returned url, and every other value does nothing.
        PayType payType = (PayType)info.shopInfo.payType;
        switch (payType)
        {
            case PayType.none:
                break;
            case PayType.wxPay:
                break;
            case PayType.zfbPay:
                break;
            case PayType.tzfbsm:
            case PayType.tzfbh5:
                Debug.Log(info.url);
                Application.OpenURL(info.url);
                break;
        }
    }
    #endregion
}
