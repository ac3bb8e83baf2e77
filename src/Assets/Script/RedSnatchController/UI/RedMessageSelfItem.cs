/*
 * Builds the feed line for the local player's own opened packet, using a fixed second-person
 * prefix instead of a nickname. For types other than 4, it shows the amount padded on the left to
 * six characters and coloured through MyText.SetOrange, with a unit label for types 0, 2 and 3.
 * Type 4 shows the bomb message instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedMessageSelfItem : MonoBehaviour
{

    public Text contenttext;
    public RedOpenRedInfo info;

    private void FindGetChild()
    {
        contenttext = transform.Find("Text").GetComponent<Text>();
    }

    public void UpdateUI(RedOpenRedInfo info)
    {
        if (contenttext == null)
        {
            FindGetChild();
        }

        this.info = info;
        
        string content = "";
        if(info.type == 4)
        {
            content = "您 抢到了炸弹,奖励清空";
            contenttext.text = content;
        }
        else
        {
            content = "您 ";
            content += "抢到了";
            content += MyText.SetOrange(ChangeLong());
            switch (info.type)
            {
                case 0:
                    content += " 金币";
                    break;
                case 2:
                    content += " 元宝";
                    break;
                case 3:
                    content += " 元";
                    break;
            }
            contenttext.text = content;
        }



    }

    public string ChangeLong()
    {
        int t = 6 - PrizeLength().Length;
        string str = "";
        for (int i = 0; i < t; i++)
        {
            str += " ";
        }
        str += PrizeLength();
        return str;
    }

    public string PrizeLength()
    {
        string str = "";
        if (info.type == 3)
        {
            // Type 3 amounts are in hundredths: 1234 becomes 12.34, which is six characters, so
            // ChangeLong adds no padding.
            str = ((float)info.prizeCount / 100).ToString();
        }
        else
        {
            str = info.prizeCount.ToString();
        }
        return str;
    }
}
