/*
 * Shows the room-dissolve vote window, with one row per player and a countdown.
 * ApplyDissolveRoomUI.ResInfo takes a server message, reuses or creates one ApplyDissolveRoomItem
 * per entry in "playerInfo" and passes itself to each row. Each row shows its player's vote and,
 * for the local player's row, shows or hides the shared vote buttons. Update counts the "leftTime"
 * seconds down locally after each ResInfo. OnResAllResult switches the window to its dissolved
 * state, and ShowAllResult then opens the result view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ApplyDissolveRoomItem : MonoBehaviour
{
    public RawImage head;
    public Text nickName;
    public GameObject apply;
    public GameObject dissapply;
    public GameObject waitting;

    ApplyDissolveRoomUI baseUI;
    public void UpdaetUI(JSONObject data, ApplyDissolveRoomUI baseUI)
    {
        this.baseUI = baseUI;
        nickName.text = data.GetString("nickName");

        // applyDissolve is read as a vote state: -1 is waiting, 0 is refused, and any value of 1
        // or more is agreed.
        int type = data.GetInt("applyDissolve");
        apply.SetActive(type >= 1);
        dissapply.SetActive(type == 0);
        waitting.SetActive(type == -1);

        string url = data.GetString("headUrl");
        // Only the local player's own row drives the buttons, so they stay visible while that
        // player has not yet voted (-1).
        if (data.GetInt("uid") == GameManager.user.uid)
        {
      
            baseUI.buttons.gameObject.SetActive(type == -1);
        }


        // Strings longer than five characters are treated as image URLs; shorter ones name a
        // bundled head, e.g. "3" loads "heads/head3".
        if (url.Length > 5)
        {
            url = url.Replace("\"", "");
            StartCoroutine(GetImage(url));
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + url);
        }
    }
    /// <summary>
    /// Looks first in the in-memory TextureS cache, then in a saved local file, and downloads only
    /// if neither has the image.
    /// </summary>
    IEnumerator GetImage(string url)
    {
       
        if (!url.Contains("https"))
            url = url.Replace("http://", "https://");
        if (GameManager.ins.TextureS.ContainsKey(url))
            head.texture = GameManager.ins.TextureS[url] as Texture;
        else
        {
            string savePath = GameManager.ins.GetSpritePath(url);
            if (!string.IsNullOrEmpty(savePath))
            {
                url = "file://" + savePath;
            }
            WWW www = new WWW(url);
            yield return www;
            // On a failed load the row keeps whatever texture it already had.
            if (!string.IsNullOrEmpty(www.error))
                yield break;
            head.texture = www.texture;
            // The bytes are saved and cached only after a network download, not after a load from
            // the saved file.
            if (string.IsNullOrEmpty(savePath))
            {
                GameManager.ins.SaveTexturePath(url, www.bytes);
                GameManager.ins.TextureS[url] = www.texture;
            }
        }

    }

}


public class ApplyDissolveRoomUI : WindowBase
{
    public Transform grid;
    public ApplyDissolveRoomItem item;
    public Text info,leftTime;
    public GameObject buttons;
    float nowTime;
    int leftt;
    public void ResInfo(JSONObject data)
    {
        allResult.gameObject.SetActive(false);
        nowTime = Time.time;
        leftt = data.GetInt("leftTime");
        leftTime.text = leftt + "秒";
        string applyName = data.GetString("applyName");
        info.text = (MyText.SetGreen(applyName) +"  申请解散房间，正在等待其它玩家选择");
        List<JSONObject> j = data.GetField("playerInfo").ToArrayJson();

        // Only missing rows are instantiated; with 4 players and 2 existing children, 2 are added,
        // and a negative count adds none.
        int length = j.Count-grid.childCount;

        for (int i = 0; i < length; i++)
        {
            MonoBehaviour mb = Instantiate<ApplyDissolveRoomItem>(item);
            mb.transform.SetParent(grid);
            mb.transform.localScale =Vector3.one;
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            if (i < j.Count)
            {
                grid.GetChild(i).gameObject.SetActive(true);
                grid.GetChild(i).GetComponent<ApplyDissolveRoomItem>().UpdaetUI(j[i],this);
            }
            else
                grid.GetChild(i).gameObject.SetActive(false);
        }
        grid.GetComponent<MY.MyGrideUpdate>().RePostion(true);
        // This runs after the rows are filled, so an observer who is not in RoomInfo.players has
        // the buttons hidden even if a row showed them.
        if(RoomInfo.players.Find(a=>a.uid==GameManager.user.uid)==null)
        {
            buttons.gameObject.SetActive(false);
        }
    }
    public void OnClickApply(int apply)
    {
        NNGameController.UI.ReqDissolve(apply);
    }
    void Update()
    {
        // The count drops by one about once per second and stops at zero, e.g. "30秒" becomes "29秒"
        // after a second.
        if (Time.time - nowTime >= 1 && leftt > 0)
        {
            nowTime = Time.time;
            leftt--;
            leftTime.text = leftt + "秒";
        }

    }
    public GameObject allResult;
    public void OnResAllResult()
    {
        allResult.gameObject.SetActive(true);
        info.text = "房间已被解散，可以查看结算信息";
    
    }
    public  void ShowAllResult()
    {
        NNAllResultController.ShowView(false);
        NNAllResultController.UI.Show();
    }
}
