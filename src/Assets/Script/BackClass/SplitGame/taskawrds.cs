/*
 * Shows task-reward badges, red packets and treasure chests, for the current room, with a layout
 * picked by RoomInfo.type: types 5 and 6 get a red packet plus a chest, and type 7 gets a red
 * packet with a toggled stock panel. Awake stores the instance and binds child objects and click
 * handlers. SetRoomType stores roomType and sends GetTaskInfo. SetTaskInfo then reads
 * TaskController.tasks to fill the counts and texts. Reward counts come from integer division of
 * nowProgress by target, minus the rewards already claimed (haveGet).
 */
using UnityEngine;
using UnityEngine.UI;

public class taskawrds : MonoBehaviour {
    /// <summary>
    /// Points at the most recently awakened instance.
    /// </summary>
    public static taskawrds ins;
    public GameObject red;
    public GameObject redaward;
    public GameObject baoxiang;
    public GameObject stockred;
    public Text awardtext, redtext, baoxiangtext;
    public Button redButton;
    public Button bxButton;
    public int redcount = 0;
    public int baoxiangcount = 0;
    int roomType;
    TaskInfo info;
    void Awake() {
        ins = this;
        FindGetChild();
    }
    void FindGetChild() {
        // Child objects are found by fixed names, so the hierarchy must contain these names. For
        // other room types nothing is bound here, but a "bg" child is still required below.
        if (RoomInfo.type == 5 || RoomInfo.type == 6) {
            red = transform.Find("red").gameObject;
            redaward = red.transform.Find("bg").gameObject;
            baoxiang = transform.Find("baoxiang").gameObject;
            awardtext = transform.Find("jushu").GetComponent<Text>();
            redtext = red.transform.Find("leftred").GetComponent<Text>();
            baoxiangtext = baoxiang.transform.Find("leftred").GetComponent<Text>();
            redButton = red.GetComponent<Button>();
            redButton.onClick.AddListener(OnClickRed);
            bxButton = baoxiang.transform.Find("Image").GetComponent<Button>();
            bxButton.onClick.AddListener(OnClickBaoxiang);
        } else if (RoomInfo.type == 7) {
            redaward = transform.Find("bg").gameObject;
            stockred = transform.Find("Image").gameObject;
            awardtext = stockred.transform.Find("awards").GetComponent<Text>();
            redtext = transform.Find("leftred").GetComponent<Text>();
            GetComponent<Button>().onClick.AddListener(OnClickRed);
        }
        transform.Find("bg").gameObject.SetActive(false);

        // baoxiang is assigned here only for types 5 and 6, unless it was already set in the
        // inspector.
        if (baoxiang != null) baoxiang.gameObject.SetActive(false);
    }
    public void SetRoomType(int roomType) {
        this.roomType = roomType;
        // Any roomType other than 1 shifts the award text to local position (30, 0).
        if (roomType != 1) {
            awardtext.transform.localPosition = new Vector2(30, 0);
        }
        ReqTaskInfo();
    }
    public void ReqTaskInfo() {
        MyClient.ins.Send(MsgEnum.GetTaskInfo);
    }
    public void SetTaskInfo() {
        // The task id is roomType + 10, so roomType 2 looks for task 12. If no task matches, the
        // whole widget is hidden.
        info = TaskController.tasks.Find(go => {
            return go.taskid == roomType + 10;
        });
        if (info == null) {
            gameObject.SetActive(false);
            return;
        }
        if (RoomInfo.type == 5 || RoomInfo.type == 6) {
            if (roomType == 0) {
                red.gameObject.SetActive(true);
                // For roomType 0 the chest follows task roomType + 9. The count is 1 when that
                // target is reached and not yet claimed, and 0 otherwise.
                TaskInfo info1 = TaskController.tasks.Find(go => {
                    return go.taskid == roomType + 9;
                });
                if (info1.nowProgress >= info1.target) {
                    if (info1.haveGet == 0) {
                        baoxiangcount = 1; baoxiangtext.text = baoxiangcount.ToString();
                    } else {
                        baoxiangcount = 0; baoxiangtext.text = baoxiangcount.ToString();
                    }
                } else {
                    baoxiangcount = 0; baoxiangtext.text = baoxiangcount.ToString();
                }
                if (info1.nowProgress >= info1.target && info1.haveGet == 0) {
                    ShowRed(true);
                }
            }
        }

        if (RoomInfo.type == 5 || RoomInfo.type == 6) {
            if (roomType == 2) {
                baoxiang.transform.localPosition = new Vector3(170, 0);
                TaskInfo info2 = TaskController.tasks.Find(go => {
                    return go.taskid == roomType + 10;
                });
                // Chests equal completed cycles minus claimed ones: progress 11, target 5, haveGet
                // 1 gives 11/5 - 1 = 1.
                baoxiangcount = info2.nowProgress / info2.target - info2.haveGet;
                baoxiangtext.text = baoxiangcount.ToString();
                if (info2.nowProgress / info2.target - info2.haveGet > 0) {
                    ShowRed(true);
                }
            }
        }

        if (RoomInfo.type == 7) {
            TaskInfo info3 = TaskController.tasks.Find(go => {
                return go.taskid == roomType + 10;
            });
            // Type 7 example: progress 7, target 3, haveGet 1 gives 7/3 - 1 = 1 packet, so the bg
            // is shown and the text reads 7%3 = "1/3".
            redaward.gameObject.SetActive(info.nowProgress / info.target - info.haveGet > 0);
            redtext.text = (info.nowProgress / info.target - info.haveGet).ToString();
            awardtext.text = "盈利（盈利超过20%）\n" + (info.nowProgress % info.target).ToString() + "/" + info.target.ToString() + "局可开启一次红包";
            if (info.nowProgress / info.target - info.haveGet > 0) {
                ShowRed(true);
            }
        } else {
            // Rooms other than type 7 get their packet count and texts from JudgeFinishTask.
            JudgeFinishTask();
        }
    }
    //判断任务是否完成
    public void JudgeFinishTask() {
        // Unclaimed packets: progress 8, target 3, haveGet 1 gives (8 - 3)/3 = 1.
        redtext.text = ((info.nowProgress - info.haveGet * info.target) / info.target).ToString();
        redaward.gameObject.SetActive(((info.nowProgress - info.haveGet * info.target) / info.target) > 0);
        if (RoomInfo.type == 5 || RoomInfo.type == 6) {
            if (roomType == 0) {
                // The remainder is the progress inside the current cycle, so 8 % 3 displays 2/3.
                awardtext.text = "赢" + (info.nowProgress % info.target).ToString() + "/" + info.target.ToString() + "局抽奖一次";
                if ((info.nowProgress / info.target) > info.haveGet) {
                    ShowRed(true);
                }
            }
        }

        if (RoomInfo.type == 5 || RoomInfo.type == 6) {
            if (roomType == 2) {
                awardtext.text = "玩" + (info.nowProgress % info.target).ToString() + "/" + info.target.ToString() + "局可抢红包";
            }
        }
    }
    public void ShowRed(bool show) {
        // Only plays the arrival sound; passing false does nothing.
        if (show) {
            SoundManager.PlaySound("dzsound/hongbao_arrived", 5f);
        }
    }
    public void OnClickRed() {
        // Uses the same count as JudgeFinishTask. With none left, types 5 and 6 show a message and
        // type 7 toggles the stock panel instead.
        if (((info.nowProgress - info.haveGet * info.target) / info.target) <= 0) {
            if (RoomInfo.type == 5 || RoomInfo.type == 6) {
                CommonController.ShowMessage("你当前没有红包", 2f);
                return;
            }
            if (RoomInfo.type == 7) {
                stockred.gameObject.SetActive(!stockred.gameObject.activeSelf);
                return;
            }
            return;
        }
        // Otherwise opens the red chip view and passes it this task's id.
        RedChipController.ShowView(false);
        RedChipController.UI.SetTaskID(info.taskid);
    }
    public void OnClickBaoxiang() {
        // The notice text depends only on the chest count set by SetTaskInfo.
        if (baoxiangcount > 0) {
            CommonController.UI.ShowPopNotice("可以在大馅饼游戏中抢红包！");
        } else {
            CommonController.UI.ShowPopNotice("在跑得快或者斗地主中赢3局\n在跑得快或者斗地主中玩5局\n即可获得大馅饼入场券一张！");
        }
    }
}
