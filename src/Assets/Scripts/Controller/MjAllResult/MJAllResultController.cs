/*
 * Keeps the mahjong final-result window reference and its deserialized score data in static
 * fields. ReadPlayerScore always stores the data, but opens and fills the window only when a
 * dissolve dialog is open or the round state permits.
 */
using UnityEngine;

public class MJAllResultController
{
	public static MjAllResultUI UI = null;

	public static SCMJAllResultInfo info = null;

	public static void ShowView()
	{
		UI = WindowsManager.OpenWindow<MjAllResultUI>(WindowEnum.mjallresultui);
		UI.Get();
	}

	public static void CloseView()
	{
		WindowsManager.Close(WindowEnum.mjallresultui);
		UI = null;
	}

	public static void HideView()
	{
		// UI must already be set by ShowView; after CloseView it is null and this throws.
		UI.gameObject.SetActive(false);
	}

	public static void ReadPlayerScore(JSONObject data)
	{
		info = data.DeserializeObject<SCMJAllResultInfo>();
		// The window opens if the dissolve dialog exists, or if status is 3 and the single-result
		// window is missing or hidden. Otherwise the data is only stored in info.
		if (ApplyDissolveController.UI != null || (RoomInfo.status == 3 && (MJSingleResultController.UI == null || !MJSingleResultController.UI.gameObject.activeSelf)))
		{
			if (ApplyDissolveController.UI != null)
			{
				ApplyDissolveController.UI.HideWindow();
			}
			ShowView();
			UI.Get();
		}
	}
}
