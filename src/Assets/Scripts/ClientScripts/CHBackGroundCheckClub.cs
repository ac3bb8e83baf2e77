/*
 * Shows a paged list of club-creation applications for review. OnEnable hides every pooled row and
 * resets the offset, and scrolling requests further pages. ResClubList adds rows until there is
 * one per loaded application, fills only the slots for the new page, and then advances nowCount.
 * Check hides the row whose application the server reports as handled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CHBackGroundCheckClub : MonoBehaviour {

    public ScrollDragEvent scroll;
    public Transform grid;
    int nowCount, allCount;
    List<CHBackGroundCheckClubItem> items = new List<CHBackGroundCheckClubItem>();
    public CHBackGroundCheckClubItem item;
    void Awake()
    {
        scroll.Init(ReqClubList);
    }

    private void OnEnable()
    {
        // Rows are kept across enables and reactivated by UpdateUI, so they are hidden here rather
        // than destroyed.
        foreach (var item in items)
        {
            item.gameObject.SetActive(false);
        }
        // The serialized item is only a template for Instantiate and is never shown itself.
        item.gameObject.SetActive(false);
        nowCount = 0;
        ReqClubList();
    }

    public void ReqClubList()
    {
        if (nowCount != 0 && allCount == nowCount)
        {
            CommonController.ShowMessage("已加载全部信息");
            return;
        }
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        json.AddField("nowCount", nowCount);
        json.AddField("uid", GameManager.user.uid);
        MyClient.ins.Send(MsgEnum.ClubGetApplyCreateList, json);
    }

    public void ResClubList(JSONObject data)
    {
        CommonController.ShowLog(false);
        var infos = data.DeserializeObject<List<ClubApplyCreateInfo>>();
        if (infos.Count == 0)
        {
            CommonController.ShowMessage("已全部加载");
            return;
        }
        // With 10 rows, nowCount 10 and 5 new infos, 5 rows are created; a negative value creates
        // none.
        int difValue = infos.Count + nowCount - items.Count;
        for (int i = 0; i < difValue; i++)
        {
            CHBackGroundCheckClubItem trans = Instantiate(item);
            trans.transform.SetParent(grid);
            trans.transform.localScale = Vector3.one;
            trans.gameObject.SetActive(true);
            items.Add(trans);
        }

        // Slots nowCount to nowCount+infos.Count-1 get the new page; the old nowCount is the
        // offset, so it is advanced only after this loop.
        for (int i = nowCount; i < infos.Count + nowCount; i++)
        {
            if (i < items.Count)
            {
                items[i].UpdateUI(infos[i - nowCount]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        nowCount += infos.Count;

    }

    public void Check(JSONObject data)
    {
        ClubCheckCreateInfo info = data.DeserializeObject<ClubCheckCreateInfo>();
        // Expects a loaded row with the same applyid; Find returns null if there is none.
        var item = items.Find(go => go.applyid == info.applyid);
        item.gameObject.SetActive(false);
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
    }
}
