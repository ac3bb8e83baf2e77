/*
 * A task-reward window in which the player picks one of several packets in grid. Each time the
 * window is enabled, it resets its texts and buttons and runs WaitShow. That coroutine drops a
 * sprite to the centre and then fans the grid out, with the buttons disabled until it finishes. A
 * pick sends FinishTask with the id from SetTaskID. The server's reply enters through
 * ResFinishTask, which plays ShowOpenRed to swap grid for opengrid and asks for fresh task info.
 * chooseIndex, which is -1 until a pick, is shared by the click guard and by the animations that
 * locate the chosen slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedChipUI : WindowBase
{
    public Transform grid;
    public Transform opengrid;
    public GameObject choosetext;
    public GameObject quittext;

    public GameObject im1;
    public GameObject im2;

    public CanvasGroup cg;
    public PlaySprite shakeSprite;
    public PlaySprite shakeSprite2;

    public Button reButton;

    int chooseIndex = -1;

    TaskInfo nowInfo;

    int taskid;

    private void Awake()
    {
        FindGetChild();
    }

    private void FindGetChild()
    {
        grid = transform.Find("grid");
        opengrid = transform.Find("opengrid");
        choosetext = transform.Find("bg").Find("choose").gameObject;
        quittext = transform.Find("bg").Find("quit").gameObject;
        im1 = transform.Find("bg").Find("Image1").gameObject;
        im2 = transform.Find("bg").Find("Image2").gameObject;
        cg = transform.Find("light").GetComponent<CanvasGroup>();
        shakeSprite = transform.Find("sprite").GetComponent<PlaySprite>();
        shakeSprite2 = transform.Find("sprite1").GetComponent<PlaySprite>();
        reButton = transform.Find("rebutton").GetComponent<Button>();
        reButton.onClick.AddListener(HideWindow);

        for (int i = 0; i < grid.childCount; i++)
        {
            // Each grid button passes its child index, so child order must match the chooseIndex
            // that later indexes grid.
            CommonController.AddOnClickListener<int>(grid.GetChild(i).GetComponent<Button>(), OnClickGetPrize, i);
        }
    }

    private void OnEnable()
    {
        choosetext.gameObject.SetActive(true);
        quittext.gameObject.SetActive(false);
        reButton.gameObject.SetActive(false);
        // Resetting to -1 reopens the click guard, so one pick is accepted per showing of the
        // window.
        chooseIndex = -1;
        shakeSprite.gameObject.SetActive(false);
        grid.gameObject.SetActive(false);
        opengrid.gameObject.SetActive(false);
        StartCoroutine(WaitShow());
    }

    /// <summary>
    /// The stored value is sent as the taskid field, so it must be set before a packet is clicked.
    /// </summary>
    public void SetTaskID(int useruid)
    {
        taskid = useruid;
    }

    public void OnClickGetPrize(int chooseIndex)
    {
        // Any click after the first, until the window is shown again, only shows a message and
        // sends nothing.
        if (this.chooseIndex != -1)
        {
            CommonController.ShowMessage("正在开启红包。。。", 2);
            return;
        }
        this.chooseIndex = chooseIndex;
        // The chosen packet is hidden here and shown again by ChangePos when the moving sprite
        // arrives.
        grid.GetChild(chooseIndex).gameObject.SetActive(false);

        JSONObject sendData = new JSONObject();
        sendData.AddField("taskid", taskid);
        MyClient.ins.Send(MsgEnum.FinishTask, sendData);
    }

    public void ResFinishTask(JSONObject data)
    {
        choosetext.gameObject.SetActive(false);
        im1.gameObject.SetActive(false);
        im2.gameObject.SetActive(true);
        nowInfo = data.DeserializeObject<TaskInfo>();

        if (RoomInfo.type == 0)
        {
            HallController.UI.UpdateSelf(false);
        }

        StartCoroutine(ShowOpenRed());
        MyClient.ins.Send(MsgEnum.GetTaskInfo, null);
    }

    IEnumerator WaitShow()
    {
        shakeSprite.gameObject.SetActive(true);
        shakeSprite.transform.localPosition = new Vector3(0, 360);
        // Speed is a thirtieth of the sprite's world height, scaled by screen width against 1280.
        // MoveTowards moves at most that far per fixed step, and the loop stops once local y is no
        // longer above 0.
        float speed = Mathf.Abs(shakeSprite.transform.position.y) / 30 * Screen.width / 1280;
        while (shakeSprite.transform.localPosition.y > 0)
        {
            shakeSprite.transform.position = Vector2.MoveTowards(shakeSprite.transform.position, transform.position, speed);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.3f);
        shakeSprite.gameObject.SetActive(false);
        grid.gameObject.SetActive(true);
        grid.GetComponent<MY.MyGrideUpdate>().disX = 0;
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).GetComponent<Button>().enabled = false;
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        // disX grows by 10 per fixed step from 0, so the fan-out takes 20 steps to reach 200, with
        // RePostion laying the children out after each step.
        while (grid.GetComponent<MY.MyGrideUpdate>().disX < 200)
        {
            grid.GetComponent<MY.MyGrideUpdate>().disX += 10;
            yield return new WaitForFixedUpdate();
            grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        }
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).GetComponent<Button>().enabled = true;
        }
    }

    IEnumerator ShowOpenRed()
    {
        // The sprite flies from the chosen slot to grid child 2, while the rest of this sequence
        // runs on its own timers.
        StartCoroutine(ChangePos(grid.transform.GetChild(chooseIndex).position, grid.transform.GetChild(2).position));
        SoundManager.PlaySound("签到得金币");
        yield return new WaitForSeconds(0.2f);

        StartCoroutine(ChangeSpritAlpha());
        yield return new WaitForSeconds(0.2f);
        grid.gameObject.SetActive(false);
        opengrid.gameObject.SetActive(true);
        opengrid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        yield return new WaitForSeconds(0.8f);
        im1.gameObject.SetActive(true);
        im2.gameObject.SetActive(false);
        quittext.gameObject.SetActive(true);
        reButton.gameObject.SetActive(true);
    }

    IEnumerator ChangeSpritAlpha()
    {
        // Alpha rises by 0.1 per fixed step, about 10 steps, then holds for 0.3 seconds, then
        // falls by 0.04 per step, about 25 steps.
        cg.gameObject.SetActive(true);
        cg.alpha = 0;
        while (cg.alpha < 1)
        {
            cg.alpha += 0.1f;
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.3f);
        while (cg.alpha > 0)
        {
            cg.alpha -= 0.04f;
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.5f);
        cg.gameObject.SetActive(false);
    }

    IEnumerator ChangePos(Vector3 from, Vector3 to)
    {
        shakeSprite.gameObject.SetActive(true);
        // Speed is a twentieth of the horizontal gap, scaled by screen width, so at 1280 pixels
        // wide the trip takes about 20 fixed steps.
        float speed = Mathf.Abs(from.x - to.x) / 20 * Screen.width / 1280;
        shakeSprite.transform.position = from;
        while (Vector2.Distance(shakeSprite.transform.position, to) > 0.01f)
        {
            shakeSprite.transform.position = Vector2.MoveTowards(shakeSprite.transform.position, to, speed);
            yield return new WaitForFixedUpdate();
        }
        shakeSprite.gameObject.SetActive(false);
        grid.GetChild(chooseIndex).gameObject.SetActive(true);
    }
}
