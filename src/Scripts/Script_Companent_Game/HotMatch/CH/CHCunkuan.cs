/*
 * Deposit and withdrawal panel for stored gold: Start shows user.storage, Toggle picks the
 * direction, Save sends the signed amount with the room type, and ResCun applies the server's
 * reply to gold and to the shown balance.
 */
using UnityEngine.UI;
using UnityEngine;

public class CHCunkuan : MonoBehaviour// 存储界面 挂到预设体上的
{
    public Text yu_e;//余额数值
    public MyToggle cun;//存toggle
    public MyToggle qu;//取toggle
    public InputField input;//输入框

    /// <summary>
    /// 0 deposits and 1 withdraws; any other value sends no count.
    /// </summary>
    public int type;
    public double count;
    public void Start()
    {
        count = GameManager.user.storage;
        yu_e.text = count.ToString();
    }

    public void Toggle(int type)//切换状态
    {
        this.type = type;
    }

    /// <summary>
    /// Empty input sends nothing, and non-numeric input makes long.Parse throw before anything is
    /// sent. Withdrawals are sent as a negative count.
    /// </summary>
    public void Save()//存储消息发送
    {
        if(string.IsNullOrEmpty(input.text))
        {
            return;
        }
        JSONObject jsonObject = new JSONObject();

        jsonObject.AddField("roomType", CHGameController.UI.roomType);
        if (type == 0)
        {
            //存
            jsonObject.AddField("count", long.Parse(input.text));
        }
        if (type == 1)
        {
            //取
            jsonObject.AddField("count", -long.Parse(input.text));
        }
        MyClient.ins.Send(MsgEnum.CH_ZB_ChangeStorage, jsonObject);
        Colse();
    }

    public void Colse()
    {
        gameObject.SetActive(false);
    }

    //服务器回复情况
    // 添加财富值 + 金币
    public void ResCun(JSONObject data)
    {
        if (type == 0)
        {
            CommonController.ShowPopNotice("存储成功!");
        }
        if (type == 1)
        {
            CommonController.ShowPopNotice("取出成功!");
        }
        // The reply's count moves gold and storage in opposite directions: 500 moves 500 gold into
        // storage, and -500 moves it back.
        GameManager.user.gold -= data.GetInt64("count");

        count += data.GetInt64("count");

        CHGameController.UI.UpdateUserGold();

        yu_e.text = count.ToString();
    }
}
