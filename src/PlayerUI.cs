/*
 * Drives the player profile window. On enable it labels the preset head choices and asks the
 * server for the user's own info. ResSelfInfo, called with the reply, stores it in
 * GameManager.user and fills the id, ip, gold, nickname and head widgets. Save sends the head
 * index, nickname and password through MyClient once both text fields are non-empty. Heads load
 * from built-in resources for short numeric strings, or through a coroutine that checks
 * GameManager's texture cache and saved files before downloading. Child 0 of grid holds the
 * network head and the other children hold the numbered presets.
 */
using MY;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlayerUI : WindowBase
{
    public Transform grid;
    public RawImage head;

    public RawImage grid0;
    public Text idText_t;
    public Text ipText_t;
    public Text goldText_t;

    InputField nameInputField_t;
    InputField pwdInputField_t;

    public Button save;


    /// <summary>
    /// The value sent as headUrl on save; it starts at "1".
    /// </summary>
    [HideInInspector]
    public string index = "1";
    /// <summary>
    /// Awake resolves the widgets before the first OnEnable, which needs grid and the text fields.
    /// </summary>
    private void Awake()
    {
        FindGetChild();
    }

    private void OnEnable()
    {
        UpdateChild();
        ReqSelfInfo();
    }
    private void FindGetChild()
    {
        grid = transform.Find("Image1/grid");
        // grid0 is the Image child of grid, and UpdateWXHeadByGrid0 fills it with the network
        // head.
        grid0 = grid.Find("Image").GetComponent<RawImage>();
        head = Tool.FindFormatLocal(transform, "center/head").GetComponent<RawImage>();
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/save"), OnClickReqUpdateHeadAndNickname, true);
        Tool.AddOnClick(Tool.FindFormatLocal(transform, "center/back"), HideWindow, true);


        goldText_t = Tool.FindFormatLocal(transform, "center/grid/gold/goldText").GetComponent<Text>();
        idText_t = Tool.FindFormatLocal(transform, "center/grid/id/idText").GetComponent<Text>();
        ipText_t = Tool.FindFormatLocal(transform, "center/grid/ip/ipText").GetComponent<Text>();

        nameInputField_t = Tool.FindFormatLocal(transform, "center/grid/nickname/nameInputField").GetComponent<InputField>();
        pwdInputField_t = Tool.FindFormatLocal(transform, "center/grid/pwd/pwdInputField").GetComponent<InputField>();
    }

    void ReqSelfInfo()
    {
        JSONObject jSONObject = new JSONObject();
        MyClient.ins.Send(MsgEnum.getSelfInfo, jSONObject);
    }

    public void ResSelfInfo(JSONObject data)
    {
        // The reply replaces GameManager.user as a whole, and the local user refers to the same
        // object.
        UserInfo user = GameManager.user = data.DeserializeObject<UserInfo>();

        nameInputField_t.text = GameManager.user.nickName;
        idText_t.text = user.uid.ToString();
        ipText_t.text = user.ip;
        goldText_t.text = user.gold.ToString();

        // grid0 follows NetHeadUrl, while the main head follows headUrl, which may be a URL or a
        // preset number.
        UpdateWXHeadByGrid0(user.NetHeadUrl);
        UpdateSelfHead(user.headUrl);
        // When RoomInfo.type is 1, CHGameController.UI.UpdateSelf also runs so that screen
        // reflects the new user data.
        if (RoomInfo.type == 1)
        {
            CHGameController.UI.UpdateSelf();
        }
    }
    /// <summary>
    /// 向服务器改变玩家头像 
    /// </summary>
    public void OnClickReqUpdateHeadAndNickname()
    {
        // Validation stops at the first empty field and shows a two-second message, so nothing is
        // sent in that case.
        if (string.IsNullOrEmpty(nameInputField_t.text))
        {
            CommonController.ShowMessage("请输入昵称", 2f);
            return;
        }

        if (string.IsNullOrEmpty(pwdInputField_t.text))
        {
            CommonController.ShowMessage("请输入密码", 2f);
            return;
        }
        JSONObject jSONObject = new JSONObject();
        jSONObject.AddField("headUrl", index);
        jSONObject.AddField("nickName", nameInputField_t.text);
        jSONObject.AddField("pwd", pwdInputField_t.text);
        MyClient.ins.Send(MsgEnum.updateNickName, jSONObject);

    }

    public void UpdateSelfHead(string headUrl)
    {
        // More than five characters means a URL: the quotes are stripped into GameManager.user
        // before the load, and grid child 0 is refreshed. Otherwise headUrl must parse as an
        // integer. For example, "3" refreshes child 3 when the grid has at least four children,
        // and the texture is named from GameManager.user.headUrl.
        if (headUrl.Length > 5)
        {
            GameManager.user.headUrl = headUrl.Replace("\"", "");
            StartCoroutine(GetImage(head, GameManager.user.headUrl));
            grid.transform.GetChild(0).GetComponent<PlayerHeadItem>().UpdateUI();


        }
        else
        {
            head.texture = (Texture)Resources.Load("heads/head" + GameManager.user.headUrl);
            if (int.Parse(headUrl) < grid.childCount)
            {
                grid.transform.GetChild(int.Parse(headUrl)).GetComponent<PlayerHeadItem>().UpdateUI();
            }
        }
    }

    private void UpdateWXHeadByGrid0(string headUrl)
    {
        grid0.GetComponent<PlayerHeadItem>().InitHead(headUrl);
        // InitHead always gets the raw string. Only strings over five characters are downloaded;
        // shorter ones use the preset named by GameManager.user.headUrl.
        if (headUrl.Length > 5)
        {
            StartCoroutine(GetImage(grid0, headUrl));
        }
        else
            grid0.texture = (Texture)Resources.Load("heads/head" + GameManager.user.headUrl);
    }

    IEnumerator GetImage(RawImage head, string url)
    {
        url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
        {
            head.texture = (Texture)GameManager.ins.TextureS[url];
        }
        else
        {
            var savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath))
            {
                url = "file://" + savePath;
            }

            WWW www = new WWW(url);

            yield return www;
            // On a download error the coroutine ends, and the current texture stays in place.
            if (!string.IsNullOrEmpty(www.error))
                yield break;


            head.texture = www.texture;
            // Only fresh downloads are saved to disk and added to TextureS; textures read from a
            // saved file are not put in TextureS here.
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }
    }
    public void UpdateChild()
    {
        // Child 0 is skipped because it holds the network head, and child i gets preset head i, so
        // child 2 shows head "2".
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (i > 0)
                grid.transform.GetChild(i).GetComponent<PlayerHeadItem>().InitHead(i.ToString());
        }
    }
}
