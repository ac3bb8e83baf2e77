/// <summary>
/// Keeps the PDK final-result window reference and its deserialized score data in static fields.
/// ReadPlayerScore always stores the data, but only opens the window and calls AllResult under the
/// same checks as the mahjong version, with status 2.
/// </summary>
public class PDKAllResultController
{
	public static PDKAllResultUI UI = null;

	public static PDKAllResultInfo info;

	public static void ShowView(bool showEffert = false)
	{
		// An already visible window does not replay its opening effect.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PDKAllResultUI>("Pdk/PDKAllResultUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Pdk/PDKAllResultUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}

	public static void ReadPlayerScore(JSONObject data)
	{
		info = data.DeserializeObject<PDKAllResultInfo>();
		// The window opens if the dissolve dialog exists, or if status is 2 and no single-result
		// window is showing. Otherwise info is only stored.
		if (ApplyDissolveController.UI != null || (RoomInfo.status == 2 && (PDKSingleResultController.UI == null || !PDKSingleResultController.UI.gameObject.activeSelf)))
		{
			if (ApplyDissolveController.UI != null)
			{
				ApplyDissolveController.UI.HideWindow();
			}
			ShowView();
			UI.AllResult();
		}
	}
}
