/*
 * Match-entry card: Awake finds child widgets by path, wires the rule, award and apply buttons,
 * then fills the texts from cost. Rule and award open the rule window on a tab; apply only shows a
 * coming-soon notice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DZSceneItem : MonoBehaviour {

    public Text typeText;//名称
    public Text startconditionText;//开始条件 人满即开 定时开赛
    public Text peoplenumText;//几人赛
    public Text conditionText;//准入条件
    public Text prizeText;//奖励
    public Text basecostText;
    public Image prize;

    public Button rule;
    public Button awards;
    public Button apply;
    public int cost;

    void Awake() {
        FindGetChild();
        // UpdateUI here uses cost as it was set before Awake; a later change to cost needs another
        // UpdateUI call.
        UpdateUI();
    }

    /// <summary>
    /// Paths follow the prefab hierarchy; a renamed child makes Find return null and the
    /// GetComponent call throw.
    /// </summary>
    void FindGetChild() {
        typeText = transform.Find("Text").GetComponent<Text>();
        startconditionText = typeText.transform.Find("Text").GetComponent<Text>();
        peoplenumText = transform.Find("Image1").Find("Text").GetComponent<Text>();
        conditionText = transform.Find("Image1").Find("Text1").GetComponent<Text>();
        prizeText = transform.Find("Image2").Find("Image1").Find("Text").GetComponent<Text>();
        basecostText = transform.Find("button").Find("Image").Find("Text").GetComponent<Text>();
        prize = transform.Find("Image").GetComponent<Image>();
        rule = transform.Find("Image1").Find("Image").GetComponent<Button>();
        rule.onClick.AddListener(OnClickRule);
        awards = transform.Find("Image2").Find("Image").GetComponent<Button>();
        awards.onClick.AddListener(OnClickAward);
        apply = transform.Find("button").GetComponent<Button>();
        apply.onClick.AddListener(OnClickApply);
    }


    public void OnClickRule() {
        DZSceneRuleController.ShowView();
        // Tabs 1 and 2 match the rule and award cases of DZSceneRuleUI.OnClick.
        DZSceneRuleController.UI.OnClick(1);
    }

    public void OnClickAward() {
        DZSceneRuleController.ShowView();
        DZSceneRuleController.UI.OnClick(2);

    }

    //比赛场报名：同跑得快、牛牛的比赛场
    public void OnClickApply() {
        CommonController.ShowMessage(MyText.SetYellow("敬请期待……"), 2);
    }

    public void UpdateUI() {
        // cost is in hundredths with integer division, so 1000 shows 10元赛 and 10元话费.
        typeText.text = (cost / 100).ToString() + "元赛";
        startconditionText.text = "人满即开";
        prizeText.text = (cost / 100).ToString() + "元话费";
        // Only costs 100, 1000, 5000 and 10000 fill the people, entry and base texts; any other
        // cost leaves them as they were.
        if (cost == 100) {
            peoplenumText.text = "30人开赛";
            conditionText.text = "准入："+2000.ToString()+"元宝";
            basecostText.text = 1000.ToString();
        }
        if (cost == 1000) {
            peoplenumText.text = "30人开赛";
            conditionText.text = "准入："+10000.ToString()+"元宝";
            basecostText.text = 1.ToString()+"万";
        }
        if (cost == 5000) {
            peoplenumText.text = "99人开赛";
            conditionText.text = "准入："+50000.ToString()+"元宝";
            basecostText.text = 3.ToString()+"万";
        }
        if ( cost == 10000) {
            peoplenumText.text = "99人开赛";
            conditionText.text = "准入："+100000.ToString()+"元宝";
            basecostText.text = 10.ToString()+"万";
        }
    }
}
