/*
 * Renders one chat-list row from a server message: either a player chat line, where face tags are
 * swapped for face objects placed over the text, or a big-win announcement coloured by amount.
 * Init must run before UpdateUI so the content Text is found. CHChatUI creates the rows, fills
 * them through UpdateUI and recycles them through Hide, which also releases the face objects
 * tracked in recordobjs. After each update the row height is set to the text height plus 10.
 */
using MY;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一个聊天
/// </summary>
public class CHChatItem : MonoBehaviour
{

    /// <summary>
    /// Owning chat panel; it is read only for broadCost when one's own broadcast comes back.
    /// </summary>
    private CHChatUI baseUI;

    private RectTransform contentRect;
    private Text content_t;
    /// <summary>
    /// Set only in the win-announcement branch; the chat branch uses a local SpeakInfo of the same
    /// name instead.
    /// </summary>
    public JSONObject info;

    public void Init(CHChatUI baseUI)
    {
        this.baseUI = baseUI;
        FindChild();
    }

    /// <summary>
    /// Looks up the child named content; its Text and RectTransform drive all sizing and face
    /// placement.
    /// </summary>
    void FindChild()
    {
        content_t = Tool.FindFormatLocal(transform, "content").GetComponent<Text>();
        contentRect = content_t.GetComponent<RectTransform>();

    }
    /// <summary>
    /// Face objects keyed by the index of their placeholder character in the text. Entries stay
    /// until Hide clears them, so a row must be hidden before it is reused.
    /// </summary>
    public Dictionary<int, GameObject> recordobjs = new Dictionary<int, GameObject>();
    //更新聊天UI
    public void UpdateUI(JSONObject speak)
    {
        gameObject.SetActive(true);
        // Messages that carry a type key are player chat or broadcast; anything else is treated as
        // a win announcement.
        if (speak.ContainsKey("type"))
        {
            SpeakInfo info = speak.DeserializeObject<SpeakInfo>();
            // The line reads nick(uid)：content (HH:mm:ss); its spaces are then made non-breaking
            // so the Text does not wrap at them.
            string content = info.nickName + "(" + info.uid + ")：" + info.content + " (" + Convert.ToDateTime(info.time).ToString("HH:mm:ss") + ")";
            //替换空格
            content = content.Replace(" ", "\u00A0");

            // Each pass swaps the first [face...] tag for one placeholder character and records
            // its face object at that index; because the tag is removed, the next IndexOf finds
            // the next tag. E.g. "A:[face3]" becomes "A:" plus the placeholder at index 2, with id
            // "3", loading myFace/3.
            while (true)
            {
                int index = content.IndexOf("[face");
                if (index >= 0 && index <= content.Length - 4)
                {
                    int lastIndex = content.IndexOf("]", index);
                    // An unclosed tag ends the scan and stays in the line as literal text.
                    if (lastIndex < 0)
                    {
                        break;
                    }
                    string faceid = content.Substring(index, lastIndex - index + 1);
                    content = content.Remove(index, (lastIndex - index + 1));
                    content = content.Insert(index, "驫");
                    faceid = faceid.Replace("[", "").Replace("]", "").Replace("face", "");
                    GameObject faceobj = GetFace("myFace/" + faceid);
                    // When no face is produced the placeholder stays in the text without an
                    // object.
                    if (faceobj != null)
                        recordobjs[index] = faceobj;
                }
                else
                {
                    break;
                }
            }
            // Laying out with the one-character placeholders in place lets GetPosAtText map each
            // recorded index to a single rendered glyph.
            content_t.text = content;
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);
            //修改表情位置
            foreach (var item in recordobjs)
            {
                Vector2 v = GetPosAtText(content_t, item.Key);
                // The glyph centre is divided by Manager.screenSize on each axis to give the
                // face's local position.
                item.Value.transform.localPosition = new Vector2(v.x / Manager.screenSize.x, v.y / Manager.screenSize.y);
                item.Value.transform.localScale = new Vector3(1.5f, 1.5f);
            }

            // For display each placeholder becomes two full-width spaces, leaving room under the
            // face, and the layout is rebuilt again.
            content_t.text = content.Replace("驫", "　　");
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);

            // One's own broadcast (type 1, as set by CHChatUI.SendChat) is charged locally when it
            // arrives here. Which gold display is refreshed depends on RoomInfo.type being 1 or 3.
            if (info.uid == Manager.user.uid && info.type == 1)
            {
                Manager.user.gold -= baseUI.broadCost;
                if (RoomInfo.type == 1)
                {
                    CHGameController.UI.UpdateUserGold();
                }
                if (RoomInfo.type == 3)
                {
                    SHZGameController.UI.SetGold(Manager.user.gold, Manager.user.ingot);
                }
            }

            RectTransform rect = transform.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            // Row height follows the laid-out text plus 10 units of padding.
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, contentRect.sizeDelta.y + 10);

        }
        else
        {
            info = speak;
            //看看是否中奖
            long TotalWinnerMoney = speak.GetInt64("TotalWinnerMoney");
            // The time field is split on spaces and its second part is used, so it must contain a
            // space.
            string content = "恭喜玩家：" + speak.GetString("NickName") + "(" + speak.GetString("uid") + ")在车行争霸中赢得大奖，获得：" + TotalWinnerMoney.ToString() + "金币 (" + speak.GetString("time").Split(' ')[1] + ")";

            // Spaces become non-breaking, as in the chat branch. The colour is then chosen by
            // amount: under 10,000,000 blue, under 50,000,000 yellow, otherwise red. E.g.
            // 20,000,000 shows yellow.
            content = content.Replace(" ", "\u00A0");
            //更新提示
            if (TotalWinnerMoney < 1000 * 10000)
            {
                content = MyText.SetBlue(content);
            }
            else
            {
                if (TotalWinnerMoney < 5000 * 10000)
                {
                    content = MyText.SetYellow(content);
                }
                else
                {
                    content = MyText.SetRed(content);
                }
            }
            content_t.text = content;
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);
            RectTransform rect = transform.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, contentRect.sizeDelta.y + 10);

        }
    }

    /// <summary>
    /// Deactivates the row so CHChatUI.GetItem can reuse it, and hides and forgets its face
    /// objects.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        foreach (var item in recordobjs)
        {
            item.Value.SetActive(false);
        }
        recordobjs.Clear();
    }

    /// <summary>
    /// Spawns a face through FaceManager, parents it to the text and sizes it to a fontSize square.
    /// Returns null when no face is produced.
    /// </summary>
    private GameObject GetFace(string faceid)
    {
        GameObject face = FaceManager.Playface(faceid, Vector3.zero, 0);
        if (face == null)
        {
            return null;
        }
        face.transform.SetParent(content_t.transform);
        face.transform.localScale = Vector3.one;
        face.GetComponent<RectTransform>().sizeDelta = new Vector2(content_t.fontSize, content_t.fontSize);
        return face;
    }

    /// <summary>
    /// Returns the centre of the glyph at charIndex in the text's local space, or zero when the
    /// index is out of range or past the generated vertices. It regenerates the text with a
    /// TextGenerator and counts four vertices per character, skipping four more for each newline
    /// before the character.
    /// </summary>
    public Vector3 GetPosAtText(Text text, int charIndex)
    {
        charIndex++;
        string m_Text = text.text;
        Vector3 pos = Vector3.zero;
        if (charIndex <= m_Text.Length && charIndex > 0)
        {
            TextGenerator textGen = new TextGenerator(m_Text.Length);
            Vector2 extents = text.gameObject.GetComponent<RectTransform>().rect.size;
            textGen.Populate(m_Text, text.GetGenerationSettings(extents));
            int lineCount = m_Text.Substring(0, charIndex).Split('\n').Length - 1;
            // E.g. charIndex 2 becomes 3 after the increment; with no newline before it, preHave
            // is 3*4-4 = 8, the first vertex of the third character's quad.
            int preHave = charIndex * 4 + lineCount * 4 - 4;
            if (preHave < textGen.vertexCount)
            {
                pos = (textGen.verts[preHave].position +
                    textGen.verts[preHave + 1].position +
                    textGen.verts[preHave + 2].position +
                    textGen.verts[preHave + 3].position) / 4;
            }
        }
        return pos;
    }
}
