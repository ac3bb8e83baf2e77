/*
 * Rule window with three tabs as MyToggle components; OnClick(type) picks one by calling that
 * toggle's OnClick. The redeem inputs and buttons sit under the get tab, and both buttons only
 * show a coming-soon notice without reading the inputs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DZSceneRuleUI : WindowBase {

    public InputField huafei;
    public InputField red;
    public MyToggle rule;
    public MyToggle award;
    public MyToggle get;
    public Button lingqu;
    public Button duihuan;
    public Button back;

    void Awake() {
        FindGetChild();
    }

    void FindGetChild() {
        rule = transform.Find("Image").Find("rule").GetComponent<MyToggle>();
        award = transform.Find("Image").Find("award").GetComponent<MyToggle>();
        get = transform.Find("Image").Find("get").GetComponent<MyToggle>();
        // These lookups start from get, so they fail if the redeem panel moves out of that tab.
        huafei = get.transform.Find("Image").Find("duihuan").Find("huafei").GetComponent<InputField>();
        red = get.transform.Find("Image").Find("duihuan").Find("red").GetComponent<InputField>();
        lingqu = get.transform.Find("Image").Find("duihuan").Find("lingqu").GetComponent<Button>();
        lingqu.onClick.AddListener(OnClickHuafei);
        duihuan = get.transform.Find("Image").Find("duihuan").Find("duihuan").GetComponent<Button>();
        duihuan.onClick.AddListener(OnClickRed);
        back = transform.Find("bg").Find("back").GetComponent<Button>();
        back.onClick.AddListener(HideWindow);
    }

    public void OnClick(int type) {
        print(type);
        // 1, 2 and 3 select rule, award and get; other values are only logged by print.
        switch (type) {
            case 1:
                rule.OnClick();
                break;
            case 2: award.OnClick();
                break;
            case 3: get.OnClick();
                break;

        }
    }

    //领取话费、兑换红包：同比赛场报名
    public void OnClickHuafei() {
        CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2);
    }

    public void OnClickRed() {
        CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2);
    }
}
