/*
 * Opens, closes and hides the club window, passing the club id to the window on each open.
 */
using UnityEngine;

public class ClubController :MonoBehaviour
{
	public static  ClubUI UI;

	public static void ShowView(int clubid,bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<ClubUI>("Hall/ClubUI");
        UI.ShowEffert(showEffert);
        // The id is set after ShowEffert on every call, including reopening a visible window.
        UI.SetClubid(clubid);
    }
	public static void CloseView()
	{
		WindowsManager.Close("Hall/ClubUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
}
