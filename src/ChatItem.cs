/*
 * Sends a preset chat phrase or face when a chat entry is clicked. OnPointerClick first checks the
 * room's chat permission. It then builds a tagged message from the entry's Text or from its Image
 * sprite name and routes it to the game controller that matches RoomInfo.type. Finally it closes
 * the chat view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public enum ChatType
{
    str,
    face,
}
public class ChatItem : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Selects the component that supplies the payload: str reads a Text and face reads an Image's
    /// sprite name, so the GameObject must carry the matching component.
    /// </summary>
    public ChatType type;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (RoomInfo.canSpeak == 0)
        {
            CommonController.ShowMessage("本房间已禁止聊天和表情", 2.0f);
            ChatController.HideView();
            return;
        }
        switch (type)
        {
            case ChatType.str:
                // Room types 5, 6 and 8 each have their own controller. For any other type nothing
                // is sent, but the view is still hidden at the end.
                if (RoomInfo.type==5)
                {

                    PDKGameController.UI.SendSpeak("speak@:" + GetComponent<Text>().text);
                }
				if (RoomInfo.type==6)
				{
						
                    DZGameController.UI.SendSpeak("speak@:" + GetComponent<Text>().text);
				}
					
				if (RoomInfo.type==8)
				{
						
                    MJGameController.UI.SendSpeak("speak@:" + GetComponent<Text>().text);
				}
					
                break;
            case ChatType.face:
				if (RoomInfo.type==5)
				{
						
                    PDKGameController.UI.SendSpeak("face@:" + GetComponent<Image>().sprite.name);
				}
					
				
				if (RoomInfo.type==6)
				{
						
                    DZGameController.UI.SendSpeak("face@:" + GetComponent<Image>().sprite.name);
				}
					
				if (RoomInfo.type==8)
				{
						
                    MJGameController.UI.SendSpeak("face@:" + GetComponent<Image>().sprite.name);
				}
					
                break;
        }
		ChatController.HideView();
    }
}
