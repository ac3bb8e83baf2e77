/// <summary>
/// Tracks the PDKGoldRoomJoinUI window at "Pdk/PDKGoldRoomJoinUI" through ShowView, CloseView and
/// HideView.
/// </summary>
public class PDKGoldRoomJoinController
{
	public static PDKGoldRoomJoinUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PDKGoldRoomJoinUI>("Pdk/PDKGoldRoomJoinUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Pdk/PDKGoldRoomJoinUI");
		UI = null;
	}

	/// <summary>
	/// Needs UI set by an earlier ShowView; the reference survives hiding, so a later ShowView sees
	/// an inactive window and keeps the flag.
	/// </summary>
	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
