/*
 * Static helpers for the club create-or-join window: open it with an optional effect, close it, or
 * hide it.
 */
using UnityEngine;

public class CreateOrJoinClubController : MonoBehaviour
{
	public static  ClubCreateOrJoinUI UI;

	/// <summary>
	/// If the window is already active, showEffert becomes false before the window is reopened.
	/// </summary>
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<ClubCreateOrJoinUI>("Hall/ClubCreateOrJoinUI");
        UI.ShowEffert(showEffert);
    }
	public static void CloseView()
	{
		WindowsManager.Close("Hall/ClubCreateOrJoinUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}
