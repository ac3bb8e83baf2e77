/*
 * Fills one purchase-record row from a CZInfo, looking up its texts and icon on first use.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopBuyRecordItem : MonoBehaviour
{
    public Text timetext;
    public Text countText;
    public Text costText;
    public Image cztype;

    public int type;

    void FindGetChild()
    {
        timetext = transform.Find("Text").GetComponent<Text>();
        countText = transform.Find("Text1").GetComponent<Text>();
        costText = transform.Find("Text2").GetComponent<Text>();
        cztype= transform.Find("Image").GetComponent<Image>();
    }

    public void UpdateUI(CZInfo info)
    {
        if (timetext == null)
        {
            FindGetChild();
        }
        type = info.type;
        // Slashes in the time become dashes, the icon loads from Resources redtype/<type>, and
        // payRMB is divided by 100, e.g. 1250 shows as 12.5 元.
        timetext.text = info.time.Replace("/","-");
        countText.text = info.count.ToString();
        cztype.sprite = Resources.Load<Sprite>("redtype/" + info.type.ToString());
        costText.text = (info.payRMB / 100f).ToString()+" 元";
    }
}
