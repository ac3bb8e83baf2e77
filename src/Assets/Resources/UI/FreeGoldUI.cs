/*
 * Dispatches the free-gold window's buttons. Most handlers open another controller's view, and the
 * red-chip handler also hides this window. The sign handler calls ShowLog(true), flags the click
 * on the hall UI and sends an empty GetSignInfo request.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGoldUI : WindowBase
{
    public void OnClickRedChip()
    {
        DZScenarioSelectionController.ShowView(true);
        HideWindow();
    }

    public void OnClickSign()
    {
        CommonController.ShowLog(true);
        HallController.UI.IsOnClickSign = true;
        JSONObject data = new JSONObject();

        MyClient.ins.Send(MsgEnum.GetSignInfo, data);
    }

    public void OnClickDial()
    {
        DialController.ShowView(true);
    }

    public void OnClickTask()
    {
        TaskController.ShowView(true);
    }

    public void OnClickShare()
    {
        ShareController.ShowView(true);
        ShareController.UI.Init();
    }

    public void OnClickAD()
    {
        CommonController.ShowMessage("即将开放", 2);
    }
}
