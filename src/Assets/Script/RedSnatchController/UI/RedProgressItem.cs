/*
 * Shows a notice bubble, the parent of notice, for one task. It is hidden by default, shown with a
 * claim prompt when the reward is unclaimed and progress reaches target, and shown with an
 * already-claimed note when clicked after collection.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedProgressItem : MonoBehaviour
{
    public Text notice;
    TaskInfo info;
    public void GetInfo(TaskInfo info)
    {
        this.info = info;
        ShowNotice(null);
        if (info.haveGet == 0 && info.nowProgress >= info.target)
        {
            ShowNotice("快来领奖啦");
        }
    }
    public void OnClick()
    {
        if (info.haveGet == 1)
        {
            ShowNotice("已经领取过啦");
        }
    }
    void ShowNotice(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            notice.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            notice.transform.parent.gameObject.SetActive(true);
            notice.text = str;
        }
    }
}
