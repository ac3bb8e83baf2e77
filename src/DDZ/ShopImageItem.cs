/*
 * Gold purchase tile in the shop. Awake caches its three labels and hooks its own Button to
 * OnClick, and OnEnable fills the labels from cost. A click opens a payment page in the browser
 * whose query carries the user id, the cost, a fixed type of 2 and the current Unix time in
 * seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// 商城  商品
    /// </summary>
    public class ShopImageItem : MonoBehaviour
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
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnEnable()
        {
            type = 2;
            // With cost 600 the button reads "6元" and both amount labels read 60000.
            costText.text = (cost / 100.0f).ToString() + "元";
            goldText.text = (cost * 100).ToString();
            ingotText.text = (cost * 100).ToString();
        }

        /// <summary>
        ///  商城购买金币
        /// </summary>
        public void OnClick()
        {
            string url = "http://pay.example/pay1/demo.aspx?uid=" + GameManager.user.uid.ToString() + "&money=" + cost.ToString() + "&type=" + type.ToString() + "&time=" + GetTimeStamp().ToString();
            Debug.Log(url);
            Application.OpenURL(url);
        }

        /// <summary>
        /// Returns seconds (the default) or milliseconds since 1970-01-01 UTC; Convert.ToInt64
        /// rounds the fractional value to the nearest whole number.
        /// </summary>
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
