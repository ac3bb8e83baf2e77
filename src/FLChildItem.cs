/*
 * List row that renders one FLFLInfo record. Its six Text children are bound lazily on the first
 * UpdateUI call.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FLChildItem : MonoBehaviour
{
    public Text nicknameText;
    public Text uidText;
    public Text czcountText;
    public Text flcountText;
    public Text flprecentText;
    public Text logtimeText;
    private void FindGetChild()
    {

        nicknameText = transform.Find("name").GetComponent<Text>();
        uidText = transform.Find("uid").GetComponent<Text>();
        czcountText = transform.Find("cz").GetComponent<Text>();
        flcountText = transform.Find("fl").GetComponent<Text>();
        flprecentText = transform.Find("precent").GetComponent<Text>();
        logtimeText = transform.Find("logtime").GetComponent<Text>();
    }
    public void UpdateUI(FLFLInfo info)
    {
        if(nicknameText == null)
        {
            FindGetChild();
        }
        nicknameText.text = info.cznickname;
        uidText.text = info.czuid.ToString();
        // Amounts are stored in hundredths and shown with 元, so a czrmb of 1250 displays as 12.5元.
        // The float division keeps the fractional part.
        czcountText.text = (info.czrmb / (float)100).ToString()+ "元";
        flcountText.text = (info.fanlirmb / (float)100).ToString()+"元";
        flprecentText.text = info.fanlipercent.ToString()+"%";
        // Slashes in the time string are replaced by dashes for display.
        logtimeText.text = info.time.Replace("/","-");
    }
}
