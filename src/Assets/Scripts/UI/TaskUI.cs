/*
 * Drives the daily task window and its reward widgets. TaskUI asks the server for task data,
 * receives the reply in ResTaskInfo, fills the activity slider and the BoxItem rewards, and then
 * builds a sorted list of TaskItem rows. BoxItem and TaskItem keep a reference to TaskUI so that a
 * claim goes back through ReqFinish. After a claim, ResFinishTask asks for the whole list again.
 * PlayCountTaskUI reads the shared TaskController.tasks list for the play-count tasks, whose ids
 * are 50 to 59.
 */
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class BoxItem : MonoBehaviour
{
    [HideInInspector]
    public int target = 100;

    Transform can;
    Transform cant;

    bool haveGet;
    TaskInfo info;
    TaskUI baseui;

    /// <summary>
    /// Looks up the two state children only on the first call, so the same box can be refreshed
    /// many times. An unclaimed box shows child 0 when its progress is either below or above
    /// target. A claimed box shows child 1.
    /// </summary>
    public void Init(TaskUI baseui, TaskInfo info)
    {
        if(can == null)
        {
            can = transform.GetChild(0);
            cant = transform.GetChild(1);
        }
        this.baseui = baseui;
        this.info = info;
        haveGet = info.haveGet == 1 ? true : false;
        target = info.target;
        if(!haveGet && info.nowProgress < target)
        {
            can.gameObject.SetActive(true);
            cant.gameObject.SetActive(false);
            return;
        }
        
        if(!haveGet && info.nowProgress > target)
        {
            can.gameObject.SetActive(true);
            cant.gameObject.SetActive(false);
            return;
        }
        
        if(haveGet)
        {
            can.gameObject.SetActive(false);
            cant.gameObject.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// Checks the claim flag before the progress check, so a claimed box only shows a message and
    /// sends nothing. A claim goes out only when progress has reached target.
    /// </summary>
    public void OnClick()
    {
        if(info.haveGet == 1)
        {
            CommonController.ShowMessage("已经领取过该奖励啦，记得明天再来哦！", 2);
            return;
        }
        if(info.nowProgress >= info.target)
        {
            baseui.ReqFinish(info.taskid);
            return;
        }
        CommonController.ShowMessage("任务未达标，同志仍需努力！", 2);
    }
}
public class PlayCountTaskUI : WindowBase
{
    public Text nowProress;

    public MyGrideUpdate progressGrid;
    public MyGrideUpdate proTextGrid;

    private void OnEnable()
    {
        ReqTaskInfo();
    }

    private void ReqTaskInfo()
    {
        CommonController.ShowLog(true, false);
        MyClient.ins.Send(MsgEnum.GetTaskInfo, null);
    }
    /// <summary>
    /// Takes the ids whose tens digit is 5 and reads today's count from the first of them. The i-th
    /// task fills the i-th child of each grid, so each grid needs at least as many children as
    /// there are tasks.
    /// </summary>
    public void ResTaskInfo()
    {
        List<TaskInfo> temp = TaskController.tasks.FindAll((go) => { return go.taskid / 10 == 5; });

        nowProress.text = "今日游戏局数：" + temp[0].nowProgress;

        for(int i=0; i<temp.Count; i++)
        {
            progressGrid.transform.GetChild(i).GetComponent<RedProgressItem>().GetInfo(temp[i]);
            proTextGrid.transform.GetChild(i).GetComponent<Text>().text = temp[i].target + "局";
        }
    }
}
public class TaskItem : MonoBehaviour
{
    public int taskindex;
    public Text taskName;
    public Text taskdescription;
    public Text taskProgress;

    public Text goldPrize;
    public Text activePrize;
    public Text cardPrize;
    public Text ingotPrize;
    public Text redchipPrize;

    int nowProgress;
    int target;
    TaskInfo info;
    public Button notFinish;    //未完成
    public Button canGet;       //可领取
    public Button haveGet;      //已领取

    public TaskEnum taskid;
    TaskUI baseui;

    /// <summary>
    /// Hides all three state buttons and then turns on one of them. Ids 10 to 13 are repeatable,
    /// and for them haveGet counts claims rather than acting as a flag.
    /// </summary>
    public void UpdateUI(TaskInfo info, TaskUI baseui)
    {
        this.info = info;
        this.baseui = baseui;
        taskindex = info.taskid;
        taskName.text = info.tName;
        taskProgress.text = "任务进度：" + info.nowProgress + "/" + info.target;
        haveGet.gameObject.SetActive(false);
        notFinish.gameObject.SetActive(false);
        canGet.gameObject.SetActive(false);
        goldPrize.transform.parent.parent.GetComponent<MyGrideUpdate>().RePostion(true);
        if (info.taskid > 13 || info.taskid < 10)
        {
            if (info.haveGet == 1)
            {
                haveGet.gameObject.SetActive(true);
            }
            else if (info.nowProgress < info.target)
            {
                notFinish.gameObject.SetActive(true);
            }
            else if (info.nowProgress >= info.target)
            {
                canGet.gameObject.SetActive(true);
            }
        }
        else if(info.taskid <= 13 && info.taskid >= 10)
        {
            // Only the progress toward the next claim is shown. Example: progress 5, target 3, one
            // claim gives "2/3". Then n = 5/3 = 1, and 1 >= 1 selects notFinish.
            taskProgress.text = "任务进度：" + (info.nowProgress - info.haveGet * info.target) + "/" + info.target;
            int n = info.nowProgress / info.target;
            if(info.haveGet >=  n)
            {
                notFinish.gameObject.SetActive(true);
                haveGet.gameObject.SetActive(false);
            }
            else
            {
                notFinish.gameObject.SetActive(false);
                canGet.gameObject.SetActive(true);
            }
        }
        this.taskid = (TaskEnum)info.taskid;
    }

    /// <summary>
    /// Ids 9 and 12 join a room with gameType 99. Id 10 opens the red chip view and passes it the
    /// task id. Other ids do nothing.
    /// </summary>
    public void OnClickGet()
    {
        if (info.taskid == 9 || info.taskid == 12)
        {
            JSONObject data = new JSONObject();
            data.AddField("gameType",99);
            MyClient.ins.Send(MsgEnum.JoinRoom,data);
        }

        else if (info.taskid == 10)
        {
            RedChipController.ShowView(false);
            RedChipController.UI.SetTaskID(info.taskid);
        }
    }

    public void OnClickGo()
    {
        TaskController.UI.HideWindow();
    }
}
public class TaskUI : WindowBase
{
    public Slider progressSlider;
    public Transform grid;
    public TaskItem item;
    int nowActive;//当前活跃;
    int MaxActive;

    public Transform boxGrid;

    private void OnEnable()
    {
        ReqTaskInfo();
    }

    public void ReqTaskInfo()
    {
        CommonController.ShowLog(true, false);
        MyClient.ins.Send(MsgEnum.GetTaskInfo, null);
    }

    /// <summary>
    /// Sends only the task id, and the reply reaches ResFinishTask.
    /// </summary>
    public void ReqFinish(int taskid)
    {
        JSONObject data = new JSONObject();
        data.AddField("taskid", taskid);
        MyClient.ins.Send(MsgEnum.FinishTask, data);
    }

    public void ResTaskInfo(JSONObject data)
    {
        CommonController.ShowLog(false, false);
        List<JSONObject> array = data.GetField("tasks").ToArrayJson();
        nowActive = data.GetInt("nowActive");
        MaxActive = data.GetInt("MaxActive");
        List<TaskInfo> tasks = new List<TaskInfo>();
        foreach (JSONObject t in array)
        {
            TaskInfo info = t.DeserializeObject<TaskInfo>();
            tasks.Add(info);
        }
        Debug.Log("任务数量 " + tasks.Count);
        SetSlider(tasks);

        List<TaskInfo> canGets = new List<TaskInfo>(); //可领取任务
        List<TaskInfo> notFinish = new List<TaskInfo>(); //未完成任务
        List<TaskInfo> haveGets = new List<TaskInfo>();  //已完成任务

        List<TaskInfo> taskRemove = tasks.FindAll((go) => { return go.taskid >= 90; });
        foreach(var t in taskRemove)
        {
            tasks.Remove(t);
        }

        // Each tens group from 50 to 99 is a chain of steps whose ids are the group base plus 1, 2
        // and so on, in received order. The chain keeps the first unclaimed step, or the last step
        // if all are claimed. Example: 51 claimed, 52 not → 51 and 53 are removed, and 52 stays.
        for (int i=5; i<10; i++)
        {
            List<TaskInfo> temp = tasks.FindAll((go) => { return go.taskid / 10 == i; });
            for(int j=0; j<temp.Count; j++)
            {
                int curTaskid = temp[j].taskid / 10 * 10 + (1 + j);
                if(temp.Find((go)=> { return go.taskid == curTaskid; }).haveGet == 1)
                {
                    if(j != temp.Count - 1)
                    {
                        tasks.Remove(temp[j]);
                    }
                }
                else
                {
                    for(int n= j + 1;n<temp.Count; n++)
                    {
                        tasks.Remove(temp[n]);
                    }
                }
            }
        }

        // Rows are split into three lists so that claimable rows come first, then unfinished rows,
        // then claimed rows. Repeatable ids 10 to 13 never go into the claimed list.
        foreach (var x in tasks)
        {
            if((x.taskid > 13 || x.taskid < 10) && x.haveGet == 0 && x.nowProgress >= x.target)
            {
                canGets.Add(x);
            }
            if(x.taskid <= 13 && x.taskid >= 10)
            {
                int n = x.nowProgress / x.target;
                if (x.haveGet < n)
                {
                    canGets.Add(x);
                }
            }
        }
        foreach (var x in tasks)
        {
            if (x.taskid <= 13 && x.taskid >= 10)
            {
                int n = x.nowProgress / x.target;
                if (x.haveGet >= n)
                {
                    notFinish.Add(x);
                }
            }
            else if (x.haveGet == 0 && x.nowProgress < x.target)
            {
                notFinish.Add(x);
            }
        }
        foreach (var x in tasks)
        {
            if (x.taskid > 13 || x.taskid < 10)
            {
                if (x.haveGet == 1)
                {
                    haveGets.Add(x);
                }
            }
        }
        tasks.Clear();
        tasks.AddRange(canGets);
        tasks.AddRange(notFinish);
        tasks.AddRange(haveGets);

        // Creates only the rows that are missing. When the grid already has enough children, deal
        // is zero or negative and no row is created.
        int deal = tasks.Count - grid.childCount;
        for (int i = 0; i < deal; i++)
        {
            Object obj = Instantiate(item);
            (obj as Component).transform.SetParent(grid);
            (obj as Component).transform.localScale = Vector3.one;
        }

        // Extra children are hidden rather than destroyed, so they can be used again on the next
        // refresh.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i < tasks.Count)
            {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<TaskItem>().UpdateUI(tasks[i], this);
            }
            else
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        grid.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    /// <summary>
    /// The UI is rebuilt from a fresh server list, not from the returned task.
    /// </summary>
    public void ResFinishTask(JSONObject data)
    {
        TaskInfo info = data.DeserializeObject<TaskInfo>();
        ReqTaskInfo();
    }

    /// <summary>
    /// The float multiply keeps the division from becoming integer division. Example: 30 of 100
    /// active gives 0.3. Each child of boxGrid takes the task above 90 at the same index, so there
    /// must be at least as many of those tasks as there are boxes.
    /// </summary>
    void SetSlider(List<TaskInfo> tasks)
    {
        progressSlider.value = (nowActive * 1.0f) / MaxActive;

        var tasks2 = tasks.FindAll((go) => { return go.taskid > 90; });
        for (int j = 0; j < boxGrid.childCount; j++)
        {
            boxGrid.GetChild(j).GetComponent<BoxItem>().Init(this, tasks2[j]);
        }
    }
}
