/// <summary>
/// Tracks the NNGoldRoomJoinUI window at "Nn/NNGoldRoomJoinUI" with the usual open, close and hide
/// methods.
/// </summary>
public class NNGoldRoomJoinController
{
	public static NNGoldRoomJoinUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		// An already active window is reopened with false.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<NNGoldRoomJoinUI>("Nn/NNGoldRoomJoinUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Nn/NNGoldRoomJoinUI");
		UI = null;
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
