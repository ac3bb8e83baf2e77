/*
 * List row that renders one FLTixianInfo record: nickname, uid, amount, time and a status label.
 * For status 1, the status button opens a detail notice.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JLChildItem : MonoBehaviour
{
    public Text nicknameText;
    public Text uidText;
    public Text txcountText;
    public Text txtimeText;
    public Text zhuangtaiText;
    public Button statusButton;
    /// <summary>
    /// Detail text for ShowDetail, built only when status is 1.
    /// </summary>
    private string content;
    private void FindGetChild()
    {

        nicknameText = transform.Find("name").GetComponent<Text>();
        uidText = transform.Find("uid").GetComponent<Text>();
        txcountText = transform.Find("tx").GetComponent<Text>();
        txtimeText = transform.Find("txtime").GetComponent<Text>();
        zhuangtaiText = transform.Find("status").GetComponent<Text>();
        statusButton = transform.Find("status").GetComponent<Button>();
    }
    public void UpdateUI(FLTixianInfo info)
    {
        if (nicknameText == null)
        {
            FindGetChild();
        }
        nicknameText.text = info.nickName;
        uidText.text = info.uid.ToString();
        // rmb is stored in hundredths, so a value of 5000 shows as 50元.
        txcountText.text = (info.rmb / (float)100).ToString() + "元";
        txtimeText.text = info.time.Replace("/", "-");
        // Status 0 is shown in orange, 1 in green with a clickable detail, and any other value as
        // plain text.
        if (info.status == 0)
        {
            zhuangtaiText.text = MyText.SetOrange("待审核");
            
        }
        else if (info.status == 1)
        {
            zhuangtaiText.text = MyText.SetGreen("已发放");
            // Check time and order number go on separate lines, with slashes in the time turned
            // into dashes.
            content = "审核时间：" + info.checkTime.Replace("/","-") + "\n订单号：" +info.orderNumber;
            statusButton.GetComponent<Button>().onClick.AddListener(ShowDetail);
        }
        else
            {
                zhuangtaiText.text = "已拒绝";
            }
        
    }
        
    public void ShowDetail()
    {
        CommonController.ShowPopNotice(content);
    }
}
