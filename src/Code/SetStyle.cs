/*
 * Lets the player pick a game background and a hand-card style, saving both in PlayerPrefs. Init
 * wires the four background toggles once; Start marks the saved background and reapplies it; SetBg
 * saves a choice and asks the running game's UI to redraw.
 */
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
public class SetStyle : MonoBehaviour
{
    public Transform bg;

    public MyToggle button0;
    public MyToggle button1;
    public MyToggle button2;
    public MyToggle button3;

    public MyToggle h0;
    public MyToggle h1;
    public MyToggle h2;
    public void Init()
    {
        if (bg == null)
        {
            FindGetChild();
        }
    }
    void FindGetChild()
    {
        // Each grid child is named 0 to 3 and holds a same-named toggle; the number passed to
        // SetBg is that index.
        bg = transform.Find("viewport").Find("grid");
        button0 = bg.Find("0").Find("0").GetComponent<MyToggle>();
        button0.AddOnChooseListener<int>(SetBg, 0);
        button1 = bg.Find("1").Find("1").GetComponent<MyToggle>();
        button1.AddOnChooseListener<int>(SetBg, 1);
        button2 = bg.Find("2").Find("2").GetComponent<MyToggle>();
        button2.AddOnChooseListener<int>(SetBg, 2);
        button3 = bg.Find("3").Find("3").GetComponent<MyToggle>();
        button3.AddOnChooseListener<int>(SetBg, 3);
    }

    /// <summary>
    /// The index is saved before the game UI is refreshed; room types other than 2, 8, 5 and 6 only
    /// store it.
    /// </summary>
    public void SetBg(int index)
    {
        PlayerPrefs.SetInt("gameBG", index);
        switch (RoomInfo.type)
        {
            case 2:
                NNGameController.UI.SetBG();
                break;
            case 8:
                MJGameController.UI.SetBG();
                break;
            case 5:
                PDKGameController.UI.SetBG();
                break;
            case 6:
                DZGameController.UI.SetBG();
                break;
        }
    }

    void Start()
    {
        bg.transform.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        // Defaults to 0 and must be below the grid's child count, since GetChild throws on an
        // out-of-range index; all marks are hidden first so only the saved one shows.
        int bgindex = PlayerPrefs.GetInt("gameBG", 0);
        for (int i = 0; i < bg.transform.childCount; i++)
        {
            (bg.transform.GetChild(i).GetChild(0)).GetComponent<MyToggle>().JustHide(true);
        }

        (bg.transform.GetChild(bgindex).GetChild(0)).GetComponent<MyToggle>().JustShow(true);

        SetBg(bgindex);
        if (RoomInfo.type == 4)
        {
            PlayerPrefs.GetString("mjhandcard", "hand2");
        }
        else
        {
            PlayerPrefs.GetString("mjhandcard", "hand2");
        }
    }

    /// <summary>
    /// Stores the toggle's GameObject name for hand0, hand1 or hand2; any other name leaves the
    /// setting unchanged.
    /// </summary>
    public void ChooseHandToggle(MyToggle toggle)
    {

        if (toggle.name=="hand0")
        {
            PlayerPrefs.SetString("mjhandcard", "hand0");
            return;

        }
        if (toggle.name == "hand1")
        {
            PlayerPrefs.SetString("mjhandcard", "hand1");
            return;

        }
        if (toggle.name == "hand2")
        {
            PlayerPrefs.SetString("mjhandcard", "hand2");
            return;

        }
    }

}
