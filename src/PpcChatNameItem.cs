/*
 * An entry in the chat target list: uid 0 means everyone, any other uid shows the matching
 * player's nickname, and a click passes the uid to ChooseName.
 */
using UnityEngine;
using UnityEngine.UI;

public class PpcChatNameItem : MonoBehaviour
{
    public Text nameText;
    public long uid;
    public void UpdateUI(long uid)
    {
        this.uid = uid;
        if (uid == 0)
        {
            nameText.text = "所有人";
        }
        else
        {
            nameText.text = PpcGameController.UI.gamechat.playeritems.Find(go => go.uid == uid)?.nickname;
        }
    }

    public void OnClick()
    {
        PpcGameController.UI.gamechat.ChooseName(uid);
    }
}
