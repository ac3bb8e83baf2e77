/*
 * Gold tile that places an in-game order instead of opening a web page. OnEnable shows cost in 元
 * with a zero bonus and cost * 10 ingots. OnClick sends a ShopOrder message whose thingType
 * carries the cost and whose payType depends on the running platform.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// 商城  商品
    /// </summary>
    public class ShopTsetGoldItem : MonoBehaviour
    {
        public Text goldText;
        public Text ingotText;
        public Text costText;
        public Button buy;


    private int type;
        public int cost;

        private void Awake()
        {
            goldText = transform.Find("zengsong").Find("zengsong").GetComponent<Text>();
            ingotText = transform.Find("jiage").Find("jiage").GetComponent<Text>();
            costText = transform.Find("Button").Find("cost").GetComponent<Text>();
            buy = transform.GetComponent<Button>();
            buy.onClick.AddListener(OnClick);
        }

        private void OnEnable()
        {
            type = 2;
            // Unlike the other tiles, cost is shown undivided, so cost 6 reads "6元" and the ingot
            // label reads 60.
            costText.text = cost.ToString() + "元";
            goldText.text = 0.ToString();
            ingotText.text = (cost*10).ToString();
        }

        /// <summary>
        ///  商城购买金币
        /// </summary>
        public void OnClick()
        {
            ShopInfo info = new ShopInfo();
            info.count = 1;
            info.thingType = cost;
            // Only Android and the Windows player or editor get a pay type; any other platform
            // shows a message and sends nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                info.payType = 14;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                info.payType = 12;
            }
            else
            {
                CommonController.ShowMessage("暂不支持当前平台 " + Application.platform.ToString());
                return;
            }
            MyClient.ins.Send<ShopInfo>(MsgEnum.ShopOrder, info);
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
    }
