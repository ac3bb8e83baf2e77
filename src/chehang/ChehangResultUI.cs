/*
 * Result window that writes the round's figures into its text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChehangResultUI : WindowBase
{
    public int selfXiazhu;
    public int selfGet;
    public int dianzhuXiazhu;
    public int dianzhuGet;


    public Text selfXiazhuText;
    public Text selfGetText;
    public Text dianzhuXiazhuText;
    public Text dianzhuGetText;

    public Text fanhuanText;


    public void ShowResult(long selfXiazhu,long selfGet, long dianzhuXiazhu, long dianzhuGet)
    {
        selfXiazhuText.text = selfXiazhu.ToString();
        // Shows the net gain: a stake of 100 returning 250 displays 150. The long parameters
        // shadow the int fields of the same names, which stay unchanged.
        selfGetText.text = (selfGet - selfXiazhu).ToString();
       
        dianzhuGetText.text = dianzhuGet.ToString();
    }


}
