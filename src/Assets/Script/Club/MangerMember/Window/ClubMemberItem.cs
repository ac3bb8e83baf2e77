/*
 * Shows one member row and decides whether the current user may open the member operation panel
 * from it. UpdateUI copies a member record into the row's texts and markers and sets the settings
 * button's visibility from the viewer's own position. Clicking the row or that button then either
 * closes the shared operation panel or toggles it for this member, depending on that visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClubMemberItem : MonoBehaviour
{
    public RawImage head;
    public Text nickname;
    public Text jointime;
    public Text lastplay;
    public Text positon;
    public Text allcount;
    public GameObject jingObj;
    public GameObject partnerObj;
    public GameObject bangOjb;
    public Button setbt;
    public ClubMemberInfo info;
    /// <summary>
    /// Both the settings button and the row's own Button call OnClick, so a click anywhere on the
    /// row follows the same rules.
    /// </summary>
    public void Awake()
    {
        var gird = transform.Find("grid");
        head = gird.Find("head").Find("head").GetComponent<RawImage>();
        nickname = gird.Find("head").Find("name").GetComponent<Text>();
        jointime = gird.Find("time").GetComponent<Text>();
        lastplay = gird.Find("lastplay").GetComponent<Text>();
        positon = gird.Find("position").GetComponent<Text>();
        allcount = gird.Find("allcount").GetComponent<Text>();
        jingObj = head.transform.Find("jing").gameObject;
        partnerObj = head.transform.Find("he").gameObject;
        bangOjb = head.transform.Find("bang").gameObject;
        setbt = gird.Find("set").GetComponent<Button>();
        setbt.onClick.AddListener(OnClick);
        var bt = transform.GetComponent<Button>();
        bt.onClick.AddListener(OnClick);
    }

    public void UpdateUI(ClubMemberInfo info)
    {
        gameObject.SetActive(true);
        this.info = info;
        nickname.text = info.nickname;
        allcount.text = info.playCount.ToString();
        // Every slash in the date text becomes a dash, so "a/b/c" shows as "a-b-c".
        jointime.text = info.joinTime.Replace("/", "-");
        lastplay.text = info.lastPlayTime.Replace("/", "-");
        jingObj.SetActive(info.limitPlay == 1);
        partnerObj.SetActive(info.ispartner == 1);
        bangOjb.SetActive(info.binduid == 1);//有bang
        switch (info.pos)
        {
            case 1:
                positon.text = "主席";
                break;
            case 2:
                positon.text = "副主席";
                break;
            case 3:
                positon.text = "成员";
                break;
        }
        string head = info.headurl;
        // A headurl longer than five characters is treated as a remote image address with quotes
        // stripped; a shorter value names a built-in texture, so "3" loads heads/head3 from
        // Resources.
        if (head.Length > 5)
        {
            head = info.headurl.Replace("\"", "");
            HeadManager.ins.GetHead(this.head, head);
        }
        else
        {
            this.head.texture = Resources.Load<Texture>("heads/head" + head);
        }
        // Visibility follows the viewer's selfPos: at 3 or more only the viewer's own row shows
        // the button, at 2 rows with pos above 2 and the viewer's own row do, at 1 every row
        // except the viewer's own does, and any other value leaves it hidden.
        setbt.gameObject.SetActive(false);
        if (ClubController.UI.selfPos > 2)
        {
            if (info.uid == GameManager.user.uid)
            {
                setbt.gameObject.SetActive(true);
            }
        }
        else if (ClubController.UI.selfPos == 2)
        {
            if (info.pos > 2)
            {
                setbt.gameObject.SetActive(true);
            }
            if (info.pos == 2)
            {
                if (info.uid == GameManager.user.uid)
                {
                    setbt.gameObject.SetActive(true);
                }
            }
        }
        else if (ClubController.UI.selfPos == 1)
        {
            if (info.uid != GameManager.user.uid)
            {
                setbt.gameObject.SetActive(true);
            }
        }
    }


    public System.DateTime GetTime(string timeStamp)
    {
        System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by ten million to give 100-nanosecond
        // ticks, so "60" becomes 600000000 ticks, one minute after the local-time 1970 start.
        long lTime = long.Parse(timeStamp + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(lTime);
        return dtStart.Add(toNow);
    }
    public void OnClick()
    {
        // The settings button's visibility, set in UpdateUI, serves as the permission check here.
        if (!setbt.gameObject.activeSelf)//不是设置人
        {
            ClubController.UI.member.operation.gameObject.SetActive(false);
        }
        else
        {
            //点了自己也是下面的
            if (ClubController.UI.member.operation.gameObject.activeSelf)
            {
                ClubController.UI.member.operation.gameObject.SetActive(false);
            }
            else
            {
                ClubController.UI.member.operation.Show(info, this);
            }
        }
    }
}
