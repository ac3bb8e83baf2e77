/*
 * Renders one chat row. UpdateUI formats a speech message and JoinOrLeave formats a join or leave
 * notice; each then resizes this row to the height of its text. Both look up the Text child and
 * the two RectTransforms on first use, so either may be called first.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GzchChatItem : MonoBehaviour
{
    public Text content;
    public long uid;
    public int type;
    /// <summary>
    /// A no-break space. Swapping ordinary spaces for it stops Text from breaking lines at those
    /// spaces.
    /// </summary>
    private string spac = "\u00A0";
    RectTransform selfRect;
    RectTransform childRect;

    public void UpdateUI(SpeakInfo info)
    {
        type = info.type;
        if (content==null)
        {
            content = transform.Find("Text").GetComponent<Text>();
            selfRect = GetComponent<RectTransform>();
            childRect = content.GetComponent<RectTransform>();
        }
        uid = info.uid;

        // Type 0 is addressed chat: tUID 0 means everyone, otherwise the named target. The prefix
        // wording depends on whether the local user is the sender or the target.
        if (info.type==0)
        {
            if (info.uid==GameManager.user.uid)
            {
                if (info.tUID==0)
                {
                    content.text = MyText.SetBlue("你 对 所有人说：")+info.content;
                }
                else
                {
                    content.text = MyText.SetBlue("你 对 " + info.targetName + "说：") + info.content;
                }
            }
            else
            {
                if (info.tUID == 0)
                {
                    content.text = MyText.SetBlue( info.nickName + "：")+info.content;
                }
                else if(info.tUID==GameManager.user.uid)
                {
                    content.text = MyText.SetBlue(info.nickName + " 对 你说：") + info.content;
                }
                else
                {
                    content.text = MyText.SetBlue(info.nickName + " 对 " + info.targetName+"说：") + info.content;
                }
            }
        }

        // Type 1 shows the content unchanged. Any other type leaves the previous text in place.
        if (info.type==1)
        {
            content.text = info.content;
        }

        content.text = content.text.Replace(" ", spac);

        // Laying out the fitter right away updates childRect's height before it is copied to the
        // row. Without it, the row would take a stale height.
        childRect.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        selfRect.sizeDelta = new Vector2(selfRect.sizeDelta.x, childRect.sizeDelta.y);
    }

    public void JoinOrLeave(PlayerJoinOrLeaveNotice info)
    {
        type = info.type;

        if (content == null)
        {
            content = transform.Find("Text").GetComponent<Text>();
            selfRect = GetComponent<RectTransform>();
            childRect = content.GetComponent<RectTransform>();
        }

        // Only types 0 and 1 set text. Unlike UpdateUI, spaces are not replaced here.
        if (info.type==0)
        {
            content.text = MyText.SetBlackShall(info.user.nickName + "退出了游戏");
        }
        else if(info.type==1)
        {
            content.text = MyText.SetBlackShall(info.user.nickName + "加入了游戏");
        }

        childRect.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        selfRect.sizeDelta = new Vector2(selfRect.sizeDelta.x, childRect.sizeDelta.y);
    }
}
