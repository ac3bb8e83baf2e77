/*
 * Fills one prize-list row from a big red envelope entry, showing a sprite chosen by type, the
 * prize amount, and the total and remaining counts. It also has a helper that pads a number with
 * spaces to a target width.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardListItem : MonoBehaviour
{
    public Image image;
    public Text bigtext;
    public Text counttext1;
    public Text counttext2;

    void FindGetChild()
    {
        image = transform.Find("Image").GetComponent<Image>();
        bigtext = transform.Find("Text").GetComponent<Text>();
        counttext1 = transform.Find("Text1").GetComponent<Text>();
        counttext2 = transform.Find("Text2").GetComponent<Text>();
    }

    public void UpdateBigItem(RedRoomInfo.BigRedInfo info)
    {
        // Child references are found by path on first use, while image is still unset.
        if(image == null)
        {
            FindGetChild();
        }
        image.sprite = Resources.Load<Sprite>("redtype/" + info.type);
        if (info.type == 3)
        {
            image.transform.localScale = new Vector3(0.8f, 1, 0);
        }
        bigtext.text = info.prizeCount.ToString();

        counttext1.text = info.allCount.ToString();
        counttext2.text = info.leftCount.ToString();
    }

    /// <summary>
    /// 长度不够，前面用空格补全
    /// </summary>
    /// <param name="type">类型（1：前面补全空格，2：后面补全空格）</param>
    public string ChangeLong(int type,long num,long targetLong = 10)
    {
        // Adds two spaces for each digit num is short of targetLong; e.g. num 5 with the default
        // 10 is one digit short, so type 1 returns "  5". Longer numbers get no padding.
        int long1 = targetLong.ToString().Length - num.ToString().Length;
        string name = "";
        if (type == 1)
        {
            for (int i = 0; i < long1; i++)
            {
                name += "  ";
            }
            name += num.ToString();
        }
        else
        {
            name += num.ToString();
            for (int i = 0; i < long1; i++)
            {
                name += "  ";
            }
        }
        return name;
    }
}
