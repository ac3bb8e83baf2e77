/*
 * Option panel for game type 8 that adds a three-way play type and a lai toggle to the shared
 * options; Init wires them after FindGetChild finds grid, then sets defaults, including base cost
 * 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateSCMJ : CreateBase
{
    public MyToggle jingdian;
    public MyToggle xiezhan;
    public MyToggle xieliu;
    public MyToggle lai;

    public int containLai;
    public int playType;

    public void Init()
    {
        FindGetChild();
        Transform siFind1 = grid.Find("wanfa").Find("bg");
        jingdian = siFind1.Find("Image").GetComponent<MyToggle>();
        // The three play toggles store 0, 1 or 2 in playType.
        jingdian.AddOnChooseListener(SetWanfa, 0);
        xiezhan = siFind1.Find("Image1").GetComponent<MyToggle>();
        xiezhan.AddOnChooseListener(SetWanfa, 1);
        xieliu = siFind1.Find("Image2").GetComponent<MyToggle>();
        xieliu.AddOnChooseListener(SetWanfa, 2);

        lai = grid.Find("laizi").Find("bg").Find("laizi").GetComponent<MyToggle>();
        lai.AddOnClickListener(LaiZi);

        maxRound = 8;
        zuanshi = 4;
        isEachGive = 0;
        containLai = 0;
        canSpeak = 1;
        difen = 1;
    }

    public void SetWanfa(int x)
    {
        playType = x;
    }

    /// <summary>
    /// Mirrors the lai toggle into containLai as 1 or 0.
    /// </summary>
    public void LaiZi()
    {
        if (lai.isOn)
        {
            containLai = 1;
        }
        else if (!lai.isOn)
        {
            containLai = 0;
        }
    }
}
