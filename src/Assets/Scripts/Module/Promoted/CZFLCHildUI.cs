/*
 * Fills one row of the child recharge list from an FLChildCZInfo record with avatar, nickname,
 * uid, recharge total and last login time, looking up its child widgets by name on first use.
 */
using MY;
using UnityEngine;
using UnityEngine.UI;
public class CZChildItem : MonoBehaviour
{
    public RawImage head;
    public Text nicknameText;
    public Text uidText;
    public Text czcountText;
    public Text logText;

    private void FindGetChild()
    {
        head = transform.Find("head").GetComponent<RawImage>();
        nicknameText = transform.Find("name").GetComponent<Text>();
        uidText = transform.Find("uid").GetComponent<Text>();
        czcountText = transform.Find("cz").GetComponent<Text>();
        logText = transform.Find("logtime").GetComponent<Text>();

    }

    public void UpdateUI(FLChildCZInfo info)
    {
        // Widgets are looked up only when head is still unassigned, so a row that has already been
        // filled, or one wired in the inspector, skips the Find calls.
        if(head == null)
        {
            FindGetChild();
        }
        // Keeps the value before quotes are stripped. Strings of five or more characters go
        // through HeadManager, which writes into head. Shorter strings name a texture under
        // Resources, so "3" loads "heads/head3".
        string a = info.headUrl;
        if (info.headUrl.Length >= 5)
        {
            info.headUrl = info.headUrl.Replace("\"", "");
            HeadManager.ins.GetHead(head, info.headUrl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + a);
        }
        nicknameText.text = info.nickName;
        uidText.text = info.uid.ToString();
        // allCZ is divided by 100 for display, so 1250 shows as "12.5元".
        czcountText.text = (info.allCZ / 100f).ToString() + "元";
        logText.text = info.lastLogTime.Replace("/", "-");
    }
}
