/*
 * Club creation form. Awake binds the name and remark fields, wires close to
 * CreateOrJoinClubController.UI and wires confirm to ReqCreateClub. ReqCreateClub sends a
 * ClubApplyCreate message, and ResApplySuccess handles the reply by offering to open the Kefu
 * view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public class ClubCreate : MonoBehaviour
{
    public InputField InputFieldName;
    public InputField InputFieldContent;
    public Button close;
    public Button surebt;
    public void Awake()
    {
        // Binding and listener wiring happen only when InputFieldName was not assigned in the
        // inspector. An object with it preassigned gets no listeners at all.
        if (InputFieldName == null)
        {
            Transform bg = transform.Find("bg");
            InputFieldName = bg.Find("nickname").Find("InputField").GetComponent<InputField>();
            InputFieldContent = bg.Find("content").Find("InputField").GetComponent<InputField>();
            close = bg.Find("close").GetComponent<Button>();
            close.onClick.AddListener(CreateOrJoinClubController.UI.HideWindow);
            surebt = transform.Find("GameObject").Find("sure").GetComponent<Button>();
            surebt.onClick.AddListener(ReqCreateClub);
        }
    }


    public void ReqCreateClub()
    {
        // The name is required, but the remark may be empty.
        if (string.IsNullOrEmpty(InputFieldName.text))
        {
            CommonController.ShowMessage("请输入亲友圈名称",2.0f);
            return;
        }
        ClubApplyCreateInfo info = new ClubApplyCreateInfo();
        info.clubName = InputFieldName.text;
        info.remark = InputFieldContent.text;
        MyClient.ins.Send(MsgEnum.ClubApplyCreate,info);
    }
    public void ResApplySuccess(JSONObject data)
    {
        CommonController.ShowPopUp("申请成功  请联系客户通过", GotoKefu);
    }

    private void GotoKefu()
    {
        KefuController.ShowView(false);
    }
}
