/*
 * Window for betting a won score again. Show slides two panels outward while a mask widens, then
 * reveals the collect button. OnClickBet sends the chosen type and the current score to the
 * server. ResBetSize replaces the score with the server's value and picks an animation and message
 * from the returned rate. OnClickGet hands the score to the game UI and hides the window. Close
 * slides the panels back before hiding and letting the game start again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SHZBetSizeUI : WindowBase
{
    public SHZMan2Action man2action;
    RectTransform parentr;
    public Transform left;
    public Transform right;
    public RectTransform bgMask;
    float speed = 20;
    /// <summary>
    /// Score at stake, replaced by each server reply.
    /// </summary>
    double nowScore = 0;

    public GameObject getButton;
    public Text nowScoreText;
    private void OnEnable()
    {
        // Initialisation of man2action is put off until the first fixed update after enabling.
        StartCoroutine(WaitEnable());
    }

    IEnumerator WaitEnable()
    {
        yield return new WaitForFixedUpdate();
        man2action.Init(this);
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void Close()
    {
        StartCoroutine(OnClose());
    }
    public void Show(double score)
    {
        if (parentr == null)
        {
            // Cached on the first Show; the width of the panels' parent decides how far they open.
            parentr = left.parent.GetComponent<RectTransform>();
        }
        nowScoreText.text = GameManager.GetDoubStr(score);
        nowScore = score;
        // Both panels restart from the centre each time.
        right.localPosition = left.localPosition = Vector3.zero;
        StartCoroutine(Show());
    }

    public void OnClickGet()
    {
        SHZGameController.UI.OnClickGetScore(nowScore);
        HideWindow();
    }
    IEnumerator Show()
    {
        // Moves 20 units per fixed step until the left panel passes half the parent width. With a
        // parent 1280 wide, it stops at x -640 after 32 steps. The mask is kept twice as wide as
        // the right panel's offset and 720 high.
        while (left.localPosition.x > -Mathf.Abs(parentr.sizeDelta.x / 2))
        {
            left.localPosition += new Vector3(-speed, 0, 0);
            right.localPosition += new Vector3(speed, 0, 0);
            bgMask.sizeDelta = new Vector2(right.localPosition.x * 2, 720);
            yield return new WaitForFixedUpdate();
        }

        Debug.Log("show finish " + left.localPosition.x);

        getButton.gameObject.SetActive(true);
    }

    IEnumerator OnClose()
    {
        getButton.gameObject.SetActive(false);
        // Runs the opening in reverse until the left panel is back at or past zero.
        while (left.localPosition.x < 0)
        {
            left.localPosition -= new Vector3(-speed, 0, 0);
            right.localPosition -= new Vector3(speed, 0, 0);
            bgMask.sizeDelta = new Vector2(right.localPosition.x * 2, 720);
            yield return new WaitForFixedUpdate();
        }
        HideWindow();

        // The game is told it can start again only after the panels have closed.
        SHZGameController.UI.SetCanStart(0, 0);

    }

    public void OnClickBet(int type)
    {
        // With nothing left to bet, no request is sent.
        if (nowScore == 0)
        {
            CommonController.ShowMessage("已经没有金币可以比赛了");
            return;
        }
        // The loading indicator stays up until ResBetSize arrives.
        CommonController.ShowLog(true);
        JSONObject json = new JSONObject();
        json.AddField("type", type);
        json.AddField("score", nowScore);
        json.AddField("roomType", SHZGameController.UI.roomType);
        MyClient.ins.Send(MsgEnum.SHZBetSize, json);
    }

    public void ResBetSize(JSONObject data)
    {
        CommonController.ShowLog(false);
        int type = data.GetInt("type");
        int rate = data.GetInt("rate");
        // The server's score becomes the new stake, so the next bet uses the updated amount.
        int score = data.GetInt("score");
        nowScore = score;
        nowScoreText.text = GameManager.GetDoubStr(nowScore);
        // Rates 2, 4 and 6 show a multiplied-reward message with the new score, and rate 0 shows a
        // loss message; any other rate only updates the score.
        if (rate == 2)
        {
            man2action.PlayAction(SHZMan2Action.Status.fail);
            CommonController.ShowMessage("恭喜您获得双倍奖励金币：" + score, 2);
        }
        else if (rate == 4)
        {
            man2action.PlayAction(SHZMan2Action.Status.fail);
            CommonController.ShowMessage("恭喜您获得四倍奖励金币：" + score, 2);
        }
        else if (rate == 6)
        {
            man2action.PlayAction(SHZMan2Action.Status.fail);
            CommonController.ShowMessage("恭喜您获得六倍奖励金币：" + score, 2);
        }
        else if (rate == 0)
        {
            man2action.PlayAction(SHZMan2Action.Status.win);
            CommonController.ShowMessage("很遗憾，未中奖，输光啦！");
        }
    }
}
