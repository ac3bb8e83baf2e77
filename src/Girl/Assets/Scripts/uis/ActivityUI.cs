/*
 * Enabling the window shows the loading indicator and requests activity info. ResActivity stores
 * the id and shows the finish button only when canFinish is 1. Finishing sends that id, and
 * ResFinishActivity hides the button and shows a notice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动：打开时取活动信息，点领取完成活动（奖励由GetPrize推送）
/// </summary>
public class ActivityUI : WindowBase
{
    public Text content;
    public Button finish;
    public Button back;
    int activityid;

    void Awake()
    {
        content = transform.Find("content").GetComponent<Text>();
        finish = transform.Find("finish").GetComponent<Button>();
        finish.onClick.AddListener(ReqFinishActivity);
        back = transform.Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }

    void OnEnable()
    {
        CommonController.ShowLog(true);
        MyClient.ins.Send(MsgEnum.GetActivityInfo, new JSONObject());
    }

    public void ResActivity(JSONObject data)
    {
        CommonController.ShowLog(false);
        // ReqFinishActivity sends whatever id was last stored here. Before the first response
        // arrives, that id is 0.
        activityid = data.GetInt("activityid");
        content.text = data.GetString("content");
        finish.gameObject.SetActive(data.GetInt("canFinish") == 1);
    }

    void ReqFinishActivity()
    {
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        data.AddField("activityid", activityid);
        MyClient.ins.Send(MsgEnum.FinishActivity, data);
    }

    public void ResFinishActivity(JSONObject data)
    {
        CommonController.ShowLog(false);
        finish.gameObject.SetActive(false);
        CommonController.ShowMessage("活动奖励已领取", 2);
    }
}
