/*
 * Drives a window with three tabbed list panels (tg, fl, jl), a bind button and a balance area.
 * Awake resolves widgets by path, wires the button handlers, opens the tg tab, and hides the jl
 * button and the caichan area. Each tab sends its own request when enabled. The matching Res
 * handler turns the log off with ShowLog(false), deserializes the reply, passes it to that tab,
 * and refreshes the three totals from fields that all three reply types carry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MY;

public class CZFLUI : WindowBase
{
    public Button backbutton;
    public Button tgbutton;
    public Button flbutton;
    public Button jlbutton;
    public Button bdbutton;
    public Button txbutton;
    public Image titleImage1;
    public Image titleImage2;
    public Image titleImage3;
    public Text fanliText;
    public Text tixianText;
    public Text yueText;

    public CZFLTGUI tg;
    public CZFLFLUI fl;
    public CZFLJLUI jl;
    public InputField txcount;

    /// <summary>
    /// Set to 1, 2 or 3 by OnClickTG, OnClickFL and OnClickJL to mark the selected tab.
    /// </summary>
    public int buttoncount;

    /// <summary>
    /// 主界面按钮更改，解决多次点击
    /// </summary>
    public bool IsSend = true;

    private void Awake()
    {
        FindGetChild();
        SetButton();
        // Activating tg here runs its OnEnable, which sends a request. tg's grid and template are
        // resolved on the next line, and only its reply handler uses them.
        OnClickTG();
        tg.FindGetChild();
        fl.FindGetChild();
        jl.FindGetChild();
        // Hides the jl tab button, then relays out the button grid so the remaining buttons close
        // the gap.
        jlbutton.gameObject.SetActive(false);
        jlbutton.transform.parent.GetComponent<MyGrideUpdate>().RePostion(true);
        // Hides the caichan area, which holds txbutton, txcount and the three total texts.
        transform.Find("caichan").gameObject.SetActive(false);
    }


    private void FindGetChild()
    {
        backbutton = transform.Find("bg").Find("back").GetComponent<Button>();
        tgbutton = transform.Find("grid").Find("tuiguang").GetComponent<Button>();
        flbutton = transform.Find("grid").Find("fanli").GetComponent<Button>();
        jlbutton = transform.Find("grid").Find("tixian").GetComponent<Button>();
        bdbutton = transform.Find("grid").Find("bangding").GetComponent<Button>();
        txbutton = transform.Find("caichan").Find("tixian").GetComponent<Button>();
        titleImage1 = tgbutton.transform.Find("Image").GetComponent<Image>();
        titleImage2 = flbutton.transform.Find("Image").GetComponent<Image>();
        titleImage3 = jlbutton.transform.Find("Image").GetComponent<Image>();
        fanliText = transform.Find("caichan").Find("zongfl").Find("Image").Find("Text").GetComponent<Text>();
        tixianText = transform.Find("caichan").Find("zongtx").Find("Image").Find("Text").GetComponent<Text>();
        yueText = transform.Find("caichan").Find("zongye").Find("Image").Find("Text").GetComponent<Text>();

        tg = transform.Find("awardgrid").Find("tg").GetComponent<CZFLTGUI>();
        fl = transform.Find("awardgrid").Find("fl").GetComponent<CZFLFLUI>();
        jl = transform.Find("awardgrid").Find("jl").GetComponent<CZFLJLUI>();
        txcount = transform.Find("caichan").Find("InputField").GetComponent<InputField>();

    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    private void SetButton()
    {
        // Each field already holds the Button, so GetComponent returns that same component before
        // the listener is added.
        backbutton.GetComponent<Button>().onClick.AddListener(OnClickBG);
        tgbutton.GetComponent<Button>().onClick.AddListener(OnClickTG);
        flbutton.GetComponent<Button>().onClick.AddListener(OnClickFL);
        jlbutton.GetComponent<Button>().onClick.AddListener(OnClickJL);
        bdbutton.GetComponent<Button>().onClick.AddListener(OnClickBD);
        txbutton.GetComponent<Button>().onClick.AddListener(OnClickTX);
    }

    public void OnClickBG()
    {
        HideWindow();
    }

    public void OnClickTG()
    {
        // Each tab handler shows one highlight image and one panel and hides the other two.
        // Turning a panel on runs its OnEnable, which reloads its list from offset zero.
        buttoncount = 1;
        titleImage1.gameObject.SetActive(true);
        titleImage2.gameObject.SetActive(false);
        titleImage3.gameObject.SetActive(false);
        tg.gameObject.SetActive(true);
        fl.gameObject.SetActive(false);
        jl.gameObject.SetActive(false);
    }

    public void OnClickFL()
    {
        buttoncount = 2;
        titleImage1.gameObject.SetActive(false);
        titleImage2.gameObject.SetActive(true);
        titleImage3.gameObject.SetActive(false);
        tg.gameObject.SetActive(false);
        fl.gameObject.SetActive(true);
        jl.gameObject.SetActive(false);
    }

    public void OnClickJL()
    {
        buttoncount = 3;
        titleImage1.gameObject.SetActive(false);
        titleImage2.gameObject.SetActive(false);
        titleImage3.gameObject.SetActive(true);
        tg.gameObject.SetActive(false);
        fl.gameObject.SetActive(false);
        jl.gameObject.SetActive(true);
    }

    public void OnClickBD()
    {
        // Sends GetBindInfo with an empty JSON body. Its reply is not handled in this class.
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        MyClient.ins.Send(MsgEnum.GetBindInfo, json);
    }

    public void OnClickTX()
    {
        // Closes this window before opening the shop view, then refreshes the gold display there.
        HideWindow();
        ShopController.ShowView(true);
        ShopController.UI.UpdateGold();        
    }

    public void ShowRmb(double all, double yi, double left)
    {
        // Amounts arrive in hundredths and are divided by 100 and rounded to two decimals, so
        // 12345 shows as "123.45元". The number and unit are wrapped by MyText.SetOrange.
        fanliText.text = "总返利："  + MyText.SetOrange(((float)Math.Round(all / 100, 2)).ToString() + "元");
        tixianText.text = "已兑换："  + MyText.SetOrange(((float)Math.Round(yi / 100, 2)).ToString() + "元");
        yueText.text = "余额："  + MyText.SetOrange(((float)Math.Round(left / 100, 2)).ToString() + "元");
    }

    public void ResFLChild(JSONObject data)
    {
        // Turns off the log that ReqChild turned on with ShowLog(true).
        CommonController.ShowLog(false);
        FLChildsCZInfo info = data.DeserializeObject<FLChildsCZInfo>();
        tg.TGChildCZ(info);

        // The totals are refreshed from every page reply, not only the first.
        ShowRmb(info.allfl, info.alltixian, info.leftall);
    }

    public void ResFLRecord(JSONObject data)
    {
        CommonController.ShowLog(false);
        FLFLRecordInfo info = data.DeserializeObject<FLFLRecordInfo>();
        fl.FLChildFL(info);

        // Same pattern for the fl tab: the reply fills the list, then the totals are updated.
        ShowRmb(info.allfl, info.alltixian, info.leftall);
    }

    public void ResTXRecord(JSONObject data)
    {
        CommonController.ShowLog(false);
        FLTixianRecordInfo info = data.DeserializeObject<FLTixianRecordInfo>();
        jl.TXJLChild(info);

        // The jl reply also carries allfl, alltixian and leftall, so the totals stay current
        // whichever tab loaded last.
        ShowRmb(info.allfl, info.alltixian, info.leftall);
    }
}
