/*
 * Shows and saves an SHZSetInfo that holds a main prize pool plus pools 2 to 5, each with a
 * current, minimum and maximum value, along with rates, robot settings and a list of base bet
 * values. OnEnable can first hide the rows for pools 2 to 5 and then sends ReadSHZSet. ResReadSet
 * fills every field from the deserialized object, and SendSave parses them back and sends
 * ChangeSHZSet. The base bet list is the one value stored as comma-separated text. Its format is
 * made on display and parsed on save, and the two steps are built to round-trip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CHBackGroundSZshuihu : MonoBehaviour {
    public InputField poolpercent;
    public InputField nowprizepool;
    public InputField minprizepool;
    public InputField maxprizepool;
    public InputField revenue;
    public InputField winrate;
    public InputField difens;
    public InputField minRateBroadtext;
    public InputField onceBigCountinput;
    public InputField bigRateInput;
    public InputField robotplayer;
    public InputField robotDelayBet;
    //2-5
    public InputField nowprizepool2;
    public InputField minprizepool2;
    public InputField maxprizepool2;
    public InputField nowprizepool3;
    public InputField minprizepool3;
    public InputField maxprizepool3;
    public InputField nowprizepool4;
    public InputField minprizepool4;
    public InputField maxprizepool4;
    public InputField nowprizepool5;
    public InputField minprizepool5;
    public InputField maxprizepool5;

    /// <summary>
    /// When GameManager.isMorePool is false, the rows for pools 2 to 5 are hidden by deactivating
    /// each field's parent. The container two levels above nowprizepool2 is resized to 940 by 480
    /// to fit the remaining rows. The hidden fields still exist, so ResReadSet still fills them and
    /// SendSave still reads them.
    /// </summary>
    private void OnEnable() {
        if (!GameManager.isMorePool) {
            nowprizepool2.transform.parent.gameObject.SetActive(false);
            minprizepool2.transform.parent.gameObject.SetActive(false);
            maxprizepool2.transform.parent.gameObject.SetActive(false);

            nowprizepool3.transform.parent.gameObject.SetActive(false);
            minprizepool3.transform.parent.gameObject.SetActive(false);
            maxprizepool3.transform.parent.gameObject.SetActive(false);

            nowprizepool4.transform.parent.gameObject.SetActive(false);
            minprizepool4.transform.parent.gameObject.SetActive(false);
            maxprizepool4.transform.parent.gameObject.SetActive(false);

            nowprizepool5.transform.parent.gameObject.SetActive(false);
            minprizepool5.transform.parent.gameObject.SetActive(false);
            maxprizepool5.transform.parent.gameObject.SetActive(false);
            nowprizepool2.transform.parent.parent.GetComponent<RectTransform>().sizeDelta= new Vector2(940,480);
        }

        ReqReadSet();
    }

    public void ReqReadSet() {
        print("sendReq");
        MyClient.ins.Send(MsgEnum.ReadSHZSet, null);
    }

    public void ResReadSet(JSONObject data) {
        print(data);
        SHZSetInfo Source = data.DeserializeObject<SHZSetInfo>();
        nowprizepool2.text = Source.nowprizepool2.ToString();
        nowprizepool3.text = Source.nowprizepool3.ToString();
        nowprizepool4.text = Source.nowprizepool4.ToString();
        nowprizepool5.text = Source.nowprizepool5.ToString();
        minprizepool2.text = Source.minPrizePool2.ToString();
        minprizepool3.text = Source.minPrizePool3.ToString();
        minprizepool4.text = Source.minPrizePool4.ToString();
        minprizepool5.text = Source.minPrizePool5.ToString();
        maxprizepool2.text = Source.maxPrizePool2.ToString();
        maxprizepool3.text = Source.maxPrizePool3.ToString();
        maxprizepool4.text = Source.maxPrizePool4.ToString();
        maxprizepool5.text = Source.maxPrizePool5.ToString();
        poolpercent.text = Source.poolPercent.ToString();
        nowprizepool.text = Source.nowprizepool.ToString();
        minprizepool.text = Source.minPrizePool.ToString();
        maxprizepool.text = Source.maxPrizePool.ToString();
        revenue.text = Source.revenue.ToString();
        winrate.text = Source.winRate.ToString();
        minRateBroadtext.text = Source.minRateBroad.ToString();
        onceBigCountinput.text = Source.onceBigCount.ToString();
        bigRateInput.text = Source.bigRate.ToString();
        robotplayer.text = Source.robotPlayer;
        robotDelayBet.text = Source.robotDelayBet.ToString();
        // Every value is followed by a comma, including the last one, so [1, 5.5] is shown as
        // "1,5.5,". SendSave skips empty pieces, so this text reads back as the same two values.
        string str = "";
        foreach (double item in Source.difenList) {
            str += item.ToString();
            str += ",";
        }
        difens.text = str;
    }

    public void SendSave() {

        //检查是否符合格式
        if (string.IsNullOrEmpty(difens.text)) {
            CommonController.ShowMessage("请输入下注区间内容，最低一个", 2f);
            return;
        }
        // Pieces are collected into listD before anything else is parsed. Full-width commas count
        // as separators, so "1，2" gives [1, 2]. A parse failure is caught and reported, and the
        // method returns before the settings object is built.
        List<double> listD = new List<double>();
        try {
            foreach (var item in difens.text.Replace("，", ",").Split(',')) {
                if (!string.IsNullOrEmpty(item))
                    listD.Add(double.Parse(item));
            }
        } catch (Exception) {
            CommonController.ShowMessage("下注区间内容格式不对，请核对后再保存", 2f);
            return;
        }

        SHZSetInfo info = new SHZSetInfo();

        // Blank fields for pools 2 to 5 are sent as 0 instead of being passed to double.Parse.
        info.nowprizepool2 = string.IsNullOrEmpty(nowprizepool2.text)? 0 : double.Parse(nowprizepool2.text);
        info.nowprizepool3 = string.IsNullOrEmpty(nowprizepool3.text) ? 0 : double.Parse(nowprizepool3.text);
        info.nowprizepool4 = string.IsNullOrEmpty(nowprizepool4.text) ? 0 : double.Parse(nowprizepool4.text);
        info.nowprizepool5 = string.IsNullOrEmpty(nowprizepool5.text) ? 0 : double.Parse(nowprizepool5.text);
        info.minPrizePool2 = string.IsNullOrEmpty(minprizepool2.text) ? 0 : double.Parse(minprizepool2.text);
        info.minPrizePool3 = string.IsNullOrEmpty(minprizepool3.text) ? 0 : double.Parse(minprizepool3.text);
        info.minPrizePool4 = string.IsNullOrEmpty(minprizepool4.text) ? 0 : double.Parse(minprizepool4.text);
        info.minPrizePool5 = string.IsNullOrEmpty(minprizepool5.text) ? 0 : double.Parse(minprizepool5.text);
        info.maxPrizePool2 = string.IsNullOrEmpty(maxprizepool2.text) ? 0 : double.Parse(maxprizepool2.text);
        info.maxPrizePool3 = string.IsNullOrEmpty(maxprizepool3.text) ? 0 : double.Parse(maxprizepool3.text);
        info.maxPrizePool4 = string.IsNullOrEmpty(maxprizepool4.text) ? 0 : double.Parse(maxprizepool4.text);
        info.maxPrizePool5 = string.IsNullOrEmpty(maxprizepool5.text) ? 0 : double.Parse(maxprizepool5.text);
        // These fields are parsed outside the try block, so a bad value here throws out of
        // SendSave and nothing is sent.
        info.poolPercent = int.Parse(poolpercent.text);
        info.nowprizepool = double.Parse(nowprizepool.text);
        info.minPrizePool = double.Parse( minprizepool.text);
        Debug.Log(  maxprizepool.text+" : " + double.Parse(maxprizepool.text));
        info.maxPrizePool =double.Parse( maxprizepool.text);
        info.revenue = float .Parse( revenue.text);
        // revenue must stay below 100. For example, 99.5 passes, while 100 or more shows a message
        // and stops the save.
        if (info.revenue >= 100)
        {
            CommonController.ShowMessage("不能超过100%", 2f);
            return;
        }
        info.minRateBroad = int .Parse( minRateBroadtext.text);
        info.winRate = int.Parse(winrate.text);
        info.difenList = listD;
        info.onceBigCount = int.Parse(onceBigCountinput.text);
        info.bigRate = int.Parse(bigRateInput.text);
        info.robotPlayer = robotplayer.text;
        info.robotDelayBet = int.Parse(robotDelayBet.text);



        Debug.Log(JSONObject.GetJson(info).ToString());
        MyClient.ins.Send<SHZSetInfo>(MsgEnum.ChangeSHZSet, info);
    }
}
