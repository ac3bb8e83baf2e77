/*
 * Shows one stage-reward button and acts on its state. UpdateButton compares the entry's stage
 * with the controller's nowgk and its claimed list nowspecials to pick one of three status images.
 * OnClick then describes a locked reward, sends a claim request, or reports that the reward is
 * already claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockCustomsButtonItem : MonoBehaviour
{
    /// <summary>
    /// 不可领取指示
    /// </summary>
    public Image nolingqu;
    /// <summary>
    /// 可领取指示
    /// </summary>
    public Image kelingqu;
    /// <summary>
    /// 已领取指示
    /// </summary>
    public Image lingqu;
    /// <summary>
    /// 本按钮
    /// </summary>
    public Button button;
    /// <summary>
    /// 0不可领取1可领取2已领取
    /// </summary>
    public int status;
    /// <summary>
    /// Kept from the last UpdateButton call for OnClick's text and request.
    /// </summary>
    StockGKInfo.item info;

    void FindGetChild()
    {
        nolingqu = transform.Find("Image").GetComponent<Image>();
        kelingqu = transform.Find("Image1").GetComponent<Image>();
        lingqu = transform.Find("Image2").GetComponent<Image>();
        button = transform.GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    public void UpdateButton(StockGKInfo.item info)
    {
        this.info = info;
        // The lookup also adds the click listener, so it runs only while kelingqu is unset.
        if (kelingqu == null)
        {
            FindGetChild();
        }
        // With nowgk 5: stage 6 gets 0; stage 5 gets 1 if it is not in nowspecials and 2 if it is.
        if (info.gk > StockCustomsController.UI.nowgk)//不可领取大于最高开启的
        {
            status = 0;
        }
        else if (info.gk <= StockCustomsController.UI.nowgk)
        {
            if (StockCustomsController.UI.nowspecials.Contains(info.gk))//如果包含则已领取
            {
                status = 2;
            }
            if (!StockCustomsController.UI.nowspecials.Contains(info.gk))//可领取
            {
                status = 1;
            }
        }
        nolingqu.gameObject.SetActive(status == 0);
        kelingqu.gameObject.SetActive(status == 1);
        lingqu.gameObject.SetActive(status == 2);
    }

    /// <summary>
    /// 点击领取奖励或获取奖励描述
    /// </summary>
    public void OnClick()
    {
        if (status == 0)
        {
            CommonController.ShowPopNotice(info.target + "\n阶段奖励：金币:" + info.gold + " 元宝:" + info.ingot+"\n当前奖励未解锁");
        }
        else if (status == 1)
        {
            //向服务端发送领取
            StockSpecialPrizeInfos infos = new StockSpecialPrizeInfos();
            infos.gk = info.gk;
            // status is not changed here; the button shows claimable until UpdateButton runs
            // again.
            MyClient.ins.Send(MsgEnum.StockGetSpecialPrize, infos);
        }
        else if (status == 2)
        {
            CommonController.ShowPopNotice("当前奖励已领取");
        }
    }
}
