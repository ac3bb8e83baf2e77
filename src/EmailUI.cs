/*
 * Lists the user's mail in pages and marks single mails as read. EmailUI clears the list on
 * enable, asks for mail from offset nowCount, and asks for the next page when the list is
 * scrolled. ResEmailInfo grows a pool of EmailItem copies and fills them. Clicking an item sends a
 * read request, and ResSetEmailRead updates the matching items and the hall's unread count.
 */
using System;
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class EmailItem : MonoBehaviour
{
    public int emailid;
    public int type;
    public int fromUID;
    public int haveRead;
    public Text title;
    public Text content;
    public Text time;
    public Text from;
    public Text readText;
    public GameObject newEmail;
    public Button readButton;
    /// <summary>
    /// Looks up child objects only once, using newEmail as the "already done" marker, so the click
    /// listener is added only once.
    /// </summary>
    void Init()
    {
        if (newEmail == null)
        {
            newEmail = transform.Find("newEmail").gameObject;
            title = transform.Find("title").GetComponent<Text>();
            content = transform.Find("content").GetComponent<Text>();
            time = transform.Find("time").GetComponent<Text>();
            from = transform.Find("from").GetComponent<Text>();
            readButton = transform.Find("readButton").GetComponent<Button>();
            readButton.onClick.AddListener(ReqSetHaveRead);
            readText = readButton.transform.Find("Text").GetComponent<Text>();
        }
    }
    public void UpdateUI(JSONObject data)
    {
        EmailInfo info = data.DeserializeObject<EmailInfo>();
        Init();
        gameObject.SetActive(true);
        emailid = data.GetInt("emailid");
        type = data.GetInt("type");
        fromUID = data.GetInt("fromUID");
        haveRead = data.GetInt("haveRead");
        title.text = data.GetString("title");
        content.text = data.GetString("content");
        time.text = data.GetString("time");
        from.text = data.GetString("fromNickName");
        newEmail.SetActive(haveRead == 0);
        from.gameObject.SetActive(type == 1);
        // Unread mail shows a button: 领取 (claim) when it has attached infos, otherwise 查看 (view).
        if (info.haveRead == 0)
        {
            readButton.gameObject.SetActive(true);
            if (info.infos.Count > 0)
            {
                readText.text = "领取";
            }
            else
            {
                readText.text = "查看";
            }
        }
        else
        {
            readButton.gameObject.SetActive(false);
        }
    }
    public void ReqSetHaveRead()
    {
        // Only unread mail is sent to the server; read mail shows a notice instead.
        if (haveRead == 0)
        {
            CommonController.ShowLog(true);
            JSONObject data = new JSONObject();
            data.AddField("emailid", emailid);
            MyClient.ins.Send(MsgEnum.SetEmailRead, data);
        }
        else
        {
            CommonController.ShowMessage("已读取", 2);
        }
    }
    public void ResSetHaveRead()
    {
        haveRead = 1;
        newEmail.SetActive(haveRead == 0);
        readButton.gameObject.SetActive(haveRead == 0);
    }
}
public class EmailUI : WindowBase
{
    public Transform grid;
    public EmailItem item;
    List<EmailItem> items = new List<EmailItem>();
    int nowCount;
    void FindGetChild()
    {
        transform.Find("bgs").Find("back").GetComponent<Button>().onClick.AddListener(HideWindow);
        grid = transform.Find("scroll").Find("grid");
        item = grid.Find("item").GetComponent<EmailItem>();
    }

    public void OnEnable()
    {
        if (grid == null)
        {
            FindGetChild();
        }
        // Reopening restarts paging at offset 0; pooled items are hidden and reused, not
        // destroyed.
        nowCount = 0;
        item.gameObject.SetActive(false);
        foreach (var v in items)
        {
            v.gameObject.SetActive(false);
        }
        ReqEmailInfo();
        // The scroll handler calls ReqEmailInfo, which asks for the page after those already
        // shown.
        transform.GetComponent<ScrollDragEvent>().Init(ReqEmailInfo);

    }

    void ReqEmailInfo()
    {
        CommonController.ShowLog(true);
        JSONObject data = new JSONObject();
        data.AddField("nowCount", nowCount);
        MyClient.ins.Send(MsgEnum.GetEmail, data);
    }

    public void ResEmailInfo(JSONObject data)
    {
        CommonController.ShowLog(false);
        if (data.Count == 0)
        {
            CommonController.ShowMessage("暂无更多邮件", 2);
            return;
        }
        List<JSONObject> glist = data.GetField("emails").ToArrayJson();
        // Copies needed so that items covers nowCount plus this page. For example, 10 pooled,
        // nowCount 10 and 5 new mails make 5 copies. After a reopen the result can be negative,
        // and then no copies are made.
        int count = glist.Count + nowCount - items.Count;
        for (int i = 0; i < count; i++)
        {
            EmailItem g = Instantiate(item);
            g.transform.SetParent(grid);
            g.transform.localScale = Vector3.one;
            items.Add(g);
        }
        for (int i = nowCount; i < (glist.Count + nowCount); i++)
        {
            if (i < items.Count)
            {
                items[i].UpdateUI(glist[i - nowCount]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
        // Moves the offset forward only after the page has been drawn, so the next request
        // continues after it.
        nowCount += glist.Count;
    }
    public void ResSetEmailRead(JSONObject data)
    {
        CommonController.ShowLog(false);
        EmailInfo info = data.DeserializeObject<EmailInfo>();
        int emailid = info.emailid;
        // Every grid child with the matching id is updated; the template item is a child too.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            EmailItem go = grid.GetChild(i).GetComponent<EmailItem>();
            if (go.emailid == emailid)
            {
                go.ResSetHaveRead();
            }
        }
        // Decremented once per server response.
        HallController.UI.notReadEmailCount--;
        HallController.UI.UpdateEmailCount();
    }
}
