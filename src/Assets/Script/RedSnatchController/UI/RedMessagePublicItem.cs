/*
 * Builds one feed line for another player's opened packet. The nickname is cut or padded to 8
 * bytes, the amount is right-aligned to six characters and coloured through MyText.SetOrange, and
 * a unit label chosen by type follows. Type 4 gets a fixed bomb message after the name instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedMessagePublicItem : MonoBehaviour
{

    public Text contenttext;
    public RedOpenRedInfo info;
    private System.Text.RegularExpressions.Regex regChina = new System.Text.RegularExpressions.Regex("^[^\0-ÿ]");
    private System.Text.RegularExpressions.Regex regNum = new System.Text.RegularExpressions.Regex("^[0-9]");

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
        if (info.type == 4)
        {
            content = CutByteString(info.nickName, 8);
            content += " 抢到炸弹,奖励清空";
            contenttext.text = content;
        }
        else
        {
            content = CutByteString(info.nickName, 8);
            content += " 抢到";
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

    public string CutByteString(string str, int len)
    {
        // Bytes are counted with Encoding.Default, so a character's width depends on that
        // encoding. Characters are added while the total is under len-1. At exactly len-1, a
        // one-byte character is kept and a wider one is replaced by a space, ending at len.
        // Shorter names are padded with spaces, so with len 8 the name abc becomes abc plus five
        // spaces.
        string temp = "";
        for (int i = 0; i < str.Length; i++)
        {
            string s = str.Substring(i, 1);
            int l = System.Text.Encoding.Default.GetByteCount(s);
            if (System.Text.Encoding.Default.GetByteCount(temp) < len - 1)
            {
                temp += s;
                if (System.Text.Encoding.Default.GetByteCount(temp) == len)
                {
                    return temp;
                }
            }
            else if (System.Text.Encoding.Default.GetByteCount(temp) == len - 1)
            {
                if (l == 1)
                {
                    temp += s;
                }
                else
                    temp += " ";
                return temp;
            }
        }

        int remainlen = System.Text.Encoding.Default.GetByteCount(temp);
        for (int i = 0; i < len - remainlen; i++)
        {
            temp += " ";
        }
        return temp;
    }

    public string ChangeLong()
    {
        // Pads on the left to six characters: a prize of 250 gives three spaces then 250, and a
        // longer text gets no padding.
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
        // Type 3 amounts are in hundredths, so 250 becomes 2.5.
        if (info.type == 3)
        {
            str = ((float)info.prizeCount / 100).ToString();
        }
        else
        {
            str = info.prizeCount.ToString();
        }
        return str;
    }
}
