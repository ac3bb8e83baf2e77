/*
 * Shows a player's name and uid and keeps both in fields; clicking the background passes that
 * stored uid to the chat view's HideAllBg.
 */
using UnityEngine;
using UnityEngine.UI;

public class GzchGamePlayerItem : MonoBehaviour
{
    public Image bg;
    public Text nameText;
    public Text uidText;
    public long uid;
    public string nickname;
    public void UpdateUI(UserConstInfo info)
    {
        uid = info.uid;
        nickname = info.nickName;
        nameText.text = info.nickName;
        uidText.text = info.uid.ToString();
    }
    public void OnClickBg()
    {
        GzchGameController.UI.gamechat.HideAllBg(uid);
    }

}
