/*
 * Fills the final result window from NNAllResultController.data with the room number, the rounds
 * played, and one row per player showing name, ID and total score. Awake looks up every part by
 * child name, overwriting any inspector values. The back button returns to the hall.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 牛牛总结算：房号、局数和每个玩家的总分（数据在NNAllResultController.data）
/// </summary>
public class NNAllResultUI : WindowBase
{
    public Transform grid;
    public Text fanghaotext;
    public Text jushutext;
    public Button back;

    void Awake()
    {
        grid = transform.Find("grid");
        fanghaotext = transform.Find("room").GetComponent<Text>();
        jushutext = transform.Find("jushu").GetComponent<Text>();
        back = transform.Find("back").GetComponent<Button>();
        back.onClick.AddListener(WindowsManager.ToHall);
    }

    public void Show()
    {
        JSONObject data = NNAllResultController.data;
        fanghaotext.text = "房号：" + data.GetInt("roomNum");
        // This is shown as nowRound/maxRound, for example 局数：6/10.
        jushutext.text = "局数：" + data.GetInt("nowRound") + "/" + data.GetInt("maxRound");
        List<PlayerInfo> players = data.GetField("players").DeserializeObject<List<PlayerInfo>>();
        // The first grid child is the row template and must exist. Rows are cloned until there are
        // enough, and surplus rows are hidden, not removed.
        while (grid.childCount < players.Count)
        {
            Transform item = Instantiate(grid.GetChild(0));
            item.SetParent(grid);
            item.localScale = Vector3.one;
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform item = grid.GetChild(i);
            item.gameObject.SetActive(i < players.Count);
            if (i >= players.Count) continue;
            item.Find("name").GetComponent<Text>().text = players[i].nickname;
            item.Find("id").GetComponent<Text>().text = "ID：" + players[i].uid;
            item.Find("score").GetComponent<Text>().text = players[i].allScore.ToString();
        }
    }
}
