/*
 * A chat-recipient row that holds a uid, shows the matching player's nickname or "所有人" for uid 0,
 * and passes the uid to ChooseName when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class GzchChatNameItem : MonoBehaviour
{
    public Text nameText;

    public long uid;

    public void UpdateUI(long uid)
    {
        this.uid = uid;
        if (uid == 0)
        {
            nameText.text = "所有人";
            return;
        }
        // If no player matches, the null-conditional leaves the text null.
        nameText.text = GzchGameController.UI.gamechat.playeritems.Find(go => go.uid == uid)?.nickname;
    }

    public void OnClick()
    {
        GzchGameController.UI.gamechat.ChooseName(uid);
    }
}
