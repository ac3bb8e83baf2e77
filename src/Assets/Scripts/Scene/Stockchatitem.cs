/*
 * Renders one chat row from a SpeakInfo and resizes the row's height to fit its text. Clicking the
 * row stores the sender's uid on the selection controller and calls OnClickZhanji(2).
 */
using UnityEngine;
using UnityEngine.UI;

public class StockChatItem : MonoBehaviour
{
    public Text content;
    public long uid;
    public int type;
    private RectTransform selfRect, childRect;
    void FindGetChild()
    {
        content = transform.Find("Text").GetComponent<Text>();
        selfRect = GetComponent<RectTransform>();
        childRect = content.GetComponent<RectTransform>();
        transform.GetComponent<Button>().onClick.AddListener(ReqZhanji);
    }
    public void UpdateUI(SpeakInfo info)
    {
        type = info.type;
        if (content == null)
        {
            FindGetChild();
        }
        uid = info.uid;
        // World messages (type 0) get a yellow nickname prefix, plus an orange horn tag when
        // isTrumpet is 1; type 1 shows the raw content.
        if (info.type == 0)
        {
            if (info.isTrumpet == 0)
            {
                content.text = MyText.SetYellow(info.nickName + "：") + info.content;
            }
            else if (info.isTrumpet == 1)
            {
                content.text = MyText.SetOrange("(小喇叭)") + MyText.SetYellow(info.nickName + "：") + info.content;
            }
        }
        if (info.type == 1)
        {
            content.text = info.content;
        }
        // Layout is forced first so the text's height is current before it is copied into the row;
        // the row width is kept.
        childRect.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        selfRect.sizeDelta = new Vector2(selfRect.sizeDelta.x, childRect.sizeDelta.y);
    }

    void ReqZhanji()
    {
        StockScenarioSelectionController.UI.uid = uid;
        StockScenarioSelectionController.UI.OnClickZhanji(2);
    }
}
