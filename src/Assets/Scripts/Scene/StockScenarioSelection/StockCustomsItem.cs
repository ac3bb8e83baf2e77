/*
 * Shows one stage on the stage map. UpdateUI derives the stage's type and status from the
 * controller's nowgk and shows a lock, current or cleared marker. Clicking an open stage shows its
 * reward in a confirm popup, then sends a join request with the stage and its type.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockCustomsItem : MonoBehaviour
{
    /// <summary>
    /// 未解锁图片
    /// </summary>
    public Transform suo, now, gang;
    /// <summary>
    /// 关卡序号
    /// </summary>
    public Image gknum;
    /// <summary>
    /// 关卡
    /// </summary>
    public int gk;
    /// <summary>
    /// 关卡类型0小于16为小清晨，大于15为大智慧
    /// </summary>
    public int guanqiaType;
    /// <summary>
    /// 0未解锁1当前2已通关
    /// </summary>
    public int status;
    StockGKInfo.item info;

    void FindGetChild()
    {
        now = transform.Find("now");
        suo = transform.Find("suo");
        gang = transform.Find("gang");
        gknum = transform.Find("num").GetComponent<Image>();
        transform.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void UpdateUI(StockGKInfo.item info)
    {
        this.info = info;
        if (gknum == null)
        {
            FindGetChild();
        }
        gk = info.gk;
        // Stages 1 to 15 get type 0, and 16 and above get type 1.
        if (gk <= 15)
        {
            guanqiaType = 0;
        }
        else if (gk > 15)
        {
            guanqiaType = 1;
        }

        // Status is measured against nowgk + 1, the next stage; with nowgk 3, stages 1–3 get 2,
        // stage 4 gets 1, and 5 or higher get 0.
        if (info.gk < StockCustomsController.UI.nowgk + 1)
        {
            status = 2;
        }
        else if (info.gk == StockCustomsController.UI.nowgk + 1)
        {
            status = 1;
        }
        else if (info.gk > StockCustomsController.UI.nowgk + 1)
        {
            status = 0;
        }
        suo.gameObject.SetActive(status == 0);
        now.gameObject.SetActive(status == 1);
        gang.gameObject.SetActive(status == 2);
        // The stage number is hidden only for locked stages.
        gknum.gameObject.SetActive(status > 0);
    }


    public void OnClick()
    {
        if (status == 1 || status == 2)
        {
            // Both current and cleared stages can be entered, after confirmation through JoinGame.
            CommonController.ShowPopUp(info.target + "\n通关奖励：金币:" + info.gold + " 元宝:" + info.ingot + "\n(仅第一次通关可获得奖励！)",JoinGame, null);
        }
        if (status == 0)
        {
            CommonController.ShowPopNotice("当前关卡未解锁！");
        }
    }

    void JoinGame()
    {
        JSONObject o = new JSONObject();
        o.AddField("gk", gk);
        // difen sends guanqiaType, so for example stage 16 sends 1.
        o.AddField("difen", guanqiaType);//0为低分1为高分
        MyClient.ins.Send(MsgEnum.StockJoinGoldRoom, o);
    }
}
