/*
 * One day tile in the sign-in window. SignUI calls Init once per tile with its day index, then
 * calls UpdateInfo on every info reply to switch between the signed, current and future states. A
 * click on the tile forwards to SignUI.ReqSign.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 签到单个物体
/// </summary>
public class SignItem : MonoBehaviour
{
    public HeadTanCore slider;//果冻

    public HeadTanCore slider1;

    public Text dayscountText;//第几天

    public Button sign;//按钮

    //签到状态
    private Transform no;
    private Transform have;

    /// <summary>
    /// 今天可以签到时的内容
    /// </summary>
    private Transform today;
    private Transform guang;
    //奖励数值
    private Text info;

    private void FindGetChild()
    {
        slider = transform.Find("Slider").GetComponent<HeadTanCore>();
        slider1 = transform.Find("Slider1").GetComponent<HeadTanCore>();

        dayscountText = transform.Find("Text").GetComponent<Text>();

        sign = transform.GetComponent<Button>();
        sign.onClick.AddListener(OnClick);
        no = transform.Find("no");
        have = transform.Find("have");

        today = no.Find("today");
        guang = no.Find("guang");
        info = transform.Find("info").GetComponent<Text>();
    }
    SignUI baseUI;
    public void Init(SignUI baseUI, int dayIndex)
    {
        // Children are looked up only on the first Init; dayIndex 0 is labelled 第1天.
        if (slider == null)
            FindGetChild();
        this.baseUI = baseUI;
        dayscountText.text = "第" + (dayIndex + 1) + "天";
    }
    /// <summary>
    /// 签到框的显示   
    /// 已签到、可签到与未签到三种状态
    /// </summary>
    public void UpdateInfo(int index, int continuousSignCount, int prize, bool canSign)
    {
        have.gameObject.SetActive(false);
        no.gameObject.SetActive(false);
        today.gameObject.SetActive(false);
        info.text = prize.ToString() + "金币";
        // With continuousSignCount 2, tiles 0 and 1 show as signed. Tile 2 shows the unsigned
        // frame, plus the glow and today marker when canSign is true, and tiles 3 to 6 show only
        // the frame.
        if (index < continuousSignCount)
        {
            have.gameObject.SetActive(true);

        }
        else if (index == continuousSignCount)
        {
            no.gameObject.SetActive(true);
            if (canSign)
            {
                guang.gameObject.SetActive(true);
                today.gameObject.SetActive(today != null);
            }
        }
        else if (index > continuousSignCount)
        {
            //签到前的状态      也是边框的状态
            no.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 签到按钮被点击
    /// </summary>
    public void OnClick()
    {
        // Needs Init to have run, since baseUI is set there.
        baseUI.ReqSign();
    }
}
