/*
 * Free-text chat window. Awake binds the history Text and the InputField, Update copies
 * ChatController.str into the history every frame, and Send forwards the typed text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatUI : WindowBase
{
    public Text text;
    public InputField chatspeak;

    void Awake()
    {
        text = transform.Find("target").Find("chatBg").Find("Scroll").Find("Text").GetComponent<Text>();
        chatspeak = transform.Find("target").Find("chatBg").Find("InputField").GetComponent<InputField>();
    }

    void Update()
    {
        text.text = ChatController.str;
    }
    public void Send()
    {
        if(RoomInfo.canSpeak == 0)
        {
            CommonController.ShowMessage("本房间已禁止聊天和表情", 2.0f);
            HideWindow();
            return;
        }
		if (RoomInfo.type==5)
		{
							
			// Typed text is sent as-is, without a speak@: prefix, and only for room types 5 and 6.
			// The window closes either way.
			PDKGameController.UI.SendSpeak(chatspeak.text);
		}
		if (RoomInfo.type==6)
		{

			DZGameController.UI.SendSpeak(chatspeak.text);
		}

		HideWindow();
		
    }
}
