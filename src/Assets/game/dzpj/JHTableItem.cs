/*
 * One bar of the JHTableInfo chart: Init empties it, and SetShowValue writes the raw total and
 * stretches the bar's image vertically by the given factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class JHTableItem : MonoBehaviour
{
    JHTableInfo baseui;
    public Text allCount;
    public Image valueImg;
    public void Init(JHTableInfo baseui)
    {
        this.baseui = baseui;
        valueImg.transform.localScale = Vector3.zero;
        allCount.text = "0";
    }

    public void SetShowValue(float value,long count)
    {
        allCount.text = count.ToString();
        valueImg.transform.localScale=new Vector3(1,value,1);
    }
}
