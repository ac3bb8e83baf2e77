/*
 * Opens and closes the chat window, and keeps a running text log in str.
 */
using UnityEngine;

public class ChatController {
	public static string str;
	public static ChatUI UI;
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<ChatUI>("ChatUI");
		UI.ShowEffert(showEffert);
	}
    /// <summary>
    /// Appends one line to the log. str starts null, which concatenates as empty, so Record("a")
    /// then Record("b") gives "a\nb\n".
    /// </summary>
    public static void Record(string st)
    {
        str = str + st + "\n";
    }
	public static void CloseView()
	{
		WindowsManager.Close("ChatUI");
		UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

}
