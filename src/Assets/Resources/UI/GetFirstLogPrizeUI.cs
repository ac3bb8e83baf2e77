/*
 * Runs the first-login prize window. Set fills the text and goldCount from server data. The get
 * button sends an empty GetFirstLogPrize request and disables itself. ResGetFirstPrize then hides
 * this object, opens the prize view and passes it a single prize entry built from the response.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GetFirstLogPrizeUI : WindowBase
{
    public Text content;
    long goldCount;
    void Awake()
    {
        content = transform.Find("Text").GetComponent<Text>();
        transform.Find("getbutton").GetComponent<Button>().onClick.AddListener(OnClickGet);
    }

    public void Set(JSONObject data)
    {
        CommonController.ShowLog(false);
        FirstLogPrizeInfo info = data.DeserializeObject<FirstLogPrizeInfo>();
        content.text = info.content;
        goldCount = info.prize;
    }

    public void OnClickGet()
    {
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();

        MyClient.ins.Send(MsgEnum.GetFirstLogPrize, data);
        // Disabling the button once the request is sent stops further clicks from sending another
        // request while the reply is pending.
        transform.Find("getbutton").GetComponent<Button>().interactable=false;
    }

    public void ResGetFirstPrize(JSONObject data)
    {
        FirstLogPrizeInfo info = data.DeserializeObject<FirstLogPrizeInfo>();
        CommonController.ShowLog(false);
        gameObject.SetActive(false);
        GetPrizeController.ShowView(true);
        List<PrizeInfo> infos = new List<PrizeInfo>();
        var t = new PrizeInfo();
        // The count comes from the response's prize, not from the goldCount that Set stored.
        t.type = 0;
        t.count = info.prize;
        infos.Add(t);


        GetPrizeController.UI.SetShow(infos);
        
    }

    IEnumerator WaitHide()
    {
        yield return new WaitForSeconds(1);
        print("hide");
        HideWindow();
    }
}
