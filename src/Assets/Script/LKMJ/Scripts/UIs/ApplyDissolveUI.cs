/*
 * Runs the vote window for dissolving a room. Awake finds the child widgets under "jiesan" and
 * wires the agree and disagree buttons to ApplyJiesan with 1 and 0. UpdatePlayer fills the
 * per-player rows and the countdown from server data. Update counts the countdown down each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ApplyDissolveUI : WindowBase
{
    public GameObject choose;
    public Slider slider;
    public Text leftText;
    public Text applyname;
    public Transform grid;
    float leftTime;
    float allTime;

    void Awake()
    {
        choose = transform.Find("jiesan").Find("Choose").gameObject;
        slider = transform.Find("jiesan").Find("Slider").GetComponent<Slider>();
        leftText = slider.transform.Find("Text").GetComponent<Text>();
        applyname = transform.Find("jiesan").Find("name").GetComponent<Text>();
        grid = transform.Find("jiesan").Find("grid");
      
        CommonController.AddOnClickListener(choose.transform.Find("agree").GetComponent<Button>(), ApplyJiesan, 1);
        CommonController.AddOnClickListener(choose.transform.Find("disagree").GetComponent<Button>(), ApplyJiesan, 0);
        // For room type 8 the last grid row is shown and the grid is laid out again to fit the
        // extra row.
        if (RoomInfo.type == 8)
        {
            grid.GetChild(grid.childCount-1).gameObject.SetActive(true);
            grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        }

    }
    void Update()
    {
        leftTime -= Time.deltaTime;

        // Shows the remaining fraction. For example, allTime 60 and leftTime 45 give a value of
        // 0.75 and the text "45秒".
        slider.value = (leftTime / allTime);
        leftText.text = ((int)leftTime).ToString() + "秒";
    }

  List<JiesanItem> items=new List<JiesanItem>();
    public void UpdatePlayer(JSONObject data)
    {
        DissolveInfo info= data.DeserializeObject<DissolveInfo>();
        leftTime = info.leftTime;
        allTime = info.allTime;
        foreach (PlayerBaseInfo item in info.infos)
        {
            // The player whose applyDissolve is 2 is shown as the one who asked to dissolve.
            if(item.applyDissolve == 2)
            {
                applyname.text = item.nickName;
        }
        
        }

        // Rows are matched to grid children by index, so the grid needs at least as many children
        // as there are players.
        for (int i = 0; i < info.infos.Count; i++)
        {
            items.Add(grid.GetChild(i).GetComponent<JiesanItem>());
            grid.GetChild(i).GetComponent<JiesanItem>().UpdateUI(info.infos[i]);
            if (info.infos[i].uid == GameManager.user.uid)
            {
                // The agree and disagree buttons appear only while the local player's vote is -1.
                if (info.infos[i].applyDissolve == -1)
                {
                    choose.gameObject.SetActive(true);
                }
                else
                    choose.gameObject.SetActive(false);
            }
            // If any player's state is 0, the window hides.
            if (info.infos[i].applyDissolve == 0)
            {
                HideWindow();
            }
        }
    }
    public void ApplyJiesan(int agree)
    {
        JSONObject sendmsg = new JSONObject();
        sendmsg.AddField("gameType",RoomInfo.type);
        sendmsg.AddField("roomNum", RoomInfo.roomNum);
        sendmsg.AddField("apply", agree);
        MyClient.ins.Send(MsgEnum.ApplyDissolveRoom, sendmsg);
    }
}
