/*
 * One slot cell of the JHKZ panel: JHKZ writes its four text fields, a click reports this cell's
 * sibling index to JHKZ.ChooseIndex, and while chosen the cell pulses in scale.
 */
using System.Collections.Generic;using UnityEngine;
using UnityEngine.UI;

public class JHKZItem : MonoBehaviour
{
    /// <summary>
    /// Scale step applied once per frame, so the pulse speed follows the frame rate.
    /// </summary>
    float change = 0.005f;
    bool up = true;
    bool HaveChoose;
    JHKZ baseui;
    public Text allBet;
    public Text allwinlose;
    public Text specificbet;
    public Text specifiwinclose;

    /// <summary>
    /// Resets scale, choice and texts; this matters because SetChoose(false) alone does not restore
    /// the scale.
    /// </summary>
    public void Init(JHKZ baseui)
    {
        transform.localScale = Vector3.one;
        this.baseui = baseui;
        HaveChoose = false;
        allBet.text = "0";
        allwinlose.text = "0";
        specificbet.text = "0";
        specifiwinclose.text = "0";
    }

    public void SetChoose(bool set)
    {
        HaveChoose = set;
    }


    /// <summary>
    /// While chosen, x and y grow by change each frame until x reaches 1.05, then shrink until x
    /// falls to 0.95, and repeat; from 1.0 that is about 10 frames up. An unchosen cell keeps
    /// whatever scale it stopped at.
    /// </summary>
    void Update()
    {
        if(HaveChoose)
        {
            if (up)
            {
                if (transform.localScale.x < 1.05f)
                {
                    transform.localScale += new Vector3(change, change);
                }
                else
                {
                    up = false;
                }
            }
            else
            {
                if (transform.localScale.x >0.95f)
                {
                    transform.localScale -= new Vector3(change, change);
                }
                else
                {
                    up = true;
                }
            }
        }
    }

    /// <summary>
    /// JHKZ fills items by child index, so the sibling index equals this cell's slot in items.
    /// </summary>
    public void OnClick()
    {      
        baseui.ChooseIndex(transform.GetSiblingIndex());
    }
}
