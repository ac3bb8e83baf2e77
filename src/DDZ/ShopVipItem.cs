/*
 * VIP tile. OnEnable fixes type at 99, shows cost / 100 in 元 and cost * 100 as the bonus, and
 * writes the VIP expiry. A click opens the same kind of payment link as the gold tile, carrying
 * uid, cost, type and the current Unix seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// 商城  VIP
    /// </summary>
    public class ShopVipItem : MonoBehaviour
    {
        public Text goldText;
        public Text costText;
        public Text viptimeText;
        public Button buy;


    private int type;
        public int cost;

        private void Awake()
        {
            goldText = transform.Find("zengsong").Find("zengsong").GetComponent<Text>();
            costText = transform.Find("Button").Find("cost").GetComponent<Text>();
            viptimeText = transform.Find("time").GetComponent<Text>();
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnEnable()
        {
            type = 99;
            costText.text = (cost/ 100.0f).ToString() + "元"; ;
            goldText.text = (cost * 100).ToString();
            ShowLeftTime();
        }

        /// <summary>
        ///  商城购买VIP
        /// </summary>
        public void OnClick()
        {

            string url = "http://pay.example/pay1/demo.aspx?uid=" + GameManager.user.uid.ToString() + "&money=" + cost.ToString() + "&type=" + type.ToString() + "&time=" + GetTimeStamp().ToString();
            Debug.Log(url);
            Application.OpenURL(url);


        }

        public void ShowLeftTime()
        {
            // VIPTime is parsed with the current culture; text that does not parse throws
            // FormatException.
            DateTime t = Convert.ToDateTime(GameManager.user.VIPTime);
            TimeSpan sp = DateTime.Now.Subtract(t);

            // A positive span means the expiry is already past, so the tile reads "未购买"; a future
            // date is shown with slashes turned into hyphens.
            if (sp.TotalSeconds > 0)
            {

                viptimeText.text = "未购买";
            }
            else
            {
                viptimeText.text = "到期时间：\n" + GameManager.user.VIPTime.Replace("/", "-");
            }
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
