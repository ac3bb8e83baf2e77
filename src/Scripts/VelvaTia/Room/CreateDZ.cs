/*
 * Option panel for game type 6 that adds play-mode and bomb-cap choices to the shared options.
 * Init calls FindGetChild first because the extra toggles are found under grid, then sets
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateDZ : CreateBase
{
    public MyToggle jingdian;
    public MyToggle lai;

    public MyToggle zha1;
    public MyToggle zha2;
    public MyToggle zha3;

    public int containLai;
    public int limitBomb;

    public void Init()
    {
        FindGetChild();
        Transform siFind1 = grid.Find("wanfa").Find("bg");
        jingdian = siFind1.Find("Image").GetComponent<MyToggle>();
        jingdian.AddOnChooseListener(SetWanfa, 0);
        lai = siFind1.Find("Image1").GetComponent<MyToggle>();
        lai.AddOnChooseListener(SetWanfa, 1);

        Transform siFind2 = grid.Find("fengding").Find("bg");
        zha1 = siFind2.Find("Image").GetComponent<MyToggle>();
        // The three cap toggles store 3, 5 or 99 in limitBomb; 3 is the default.
        zha1.AddOnChooseListener(LimitBomb, 3);
        zha2 = siFind2.Find("Image1").GetComponent<MyToggle>();
        zha2.AddOnChooseListener(LimitBomb, 5);
        zha3 = siFind2.Find("Image2").GetComponent<MyToggle>();
        zha3.AddOnChooseListener(LimitBomb, 99);

        // Defaults are assigned directly, so ChangeZuan does not run and the cost text is not
        // refreshed here.
        maxRound = 8;
        zuanshi = 3;
        isEachGive = 0;
        canSpeak = 1;
        containLai = 0;
        limitBomb = 3;
    }

    public void SetWanfa(int x)
    {
        containLai = x;
    }

    public void LimitBomb(int x)
    {
        limitBomb = x;
    }
}
