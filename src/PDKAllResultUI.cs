/*
 * Fills the final-results window from the static PDKAllResultController.info, showing the room
 * summary texts, the owner's nickname and one row per player in grid. Rows are cloned from the
 * grid's first child until there are enough, surplus rows are hidden, and MyGrideUpdate then lays
 * the grid out again.
 */
using MY;
using UnityEngine;
using UnityEngine.UI;

public class PDKAllResultUI : WindowBase
{
    public Transform grid;
    public Text fanghaotext;
    public Text fangzhutext;
    public Text jushutext;
    public Text difentext;
    public Text zhadantext;

    /// <summary>
    /// Only type 1 has an effect; any other value reaches the default case and is ignored.
    /// </summary>
    public void OnClink(int type)
    {
        switch (type)
        {
            case 1:
                WindowsManager.ToHall();

                break;
            default:
                break;
        }
    }

    public void AllResult()
    {
        fanghaotext.text = PDKAllResultController.info.roomNum.ToString();
        jushutext.text = PDKAllResultController.info.maxRound.ToString();
        difentext.text = PDKAllResultController.info.difen.ToString();
        zhadantext.text = PDKAllResultController.info.bombCount.ToString();
       
        // Each player with isHouseOwner equal to 1 overwrites fangzhutext, so the last such player
        // wins; with none, the previous text stays.
        foreach (var item in PDKAllResultController.info.players)
        {
            if (item.isHouseOwner == 1)
            {
                fangzhutext.text = item.nickName;
            }
        }

        // num is zero or negative when there are already enough rows, and then nothing is cloned;
        // for example, 4 players with 1 template row gives 3 clones.
        int num = PDKAllResultController.info.players.Count - grid.childCount;
        for (int i = 0; i < num; i++)
        {
            Transform todoitem = Instantiate(grid.GetChild(0));
            todoitem.SetParent(grid);
            todoitem.transform.localScale = Vector3.one;
        }

        // Rows match players by index, and rows past the player count stay in the grid but are
        // hidden for reuse.
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < PDKAllResultController.info.players.Count)
            {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<PDKAllResultItem>().Set(PDKAllResultController.info.players[i]);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);

    }
}
