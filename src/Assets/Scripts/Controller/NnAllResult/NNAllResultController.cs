/// <summary>
/// Tracks the NNAllResultUI window opened at "Nn/NNAllResultUI" and also exposes a static
/// JSONObject data field that starts null.
/// </summary>
public class NNAllResultController
{
	public static NNAllResultUI UI = null;

	public static JSONObject data = null;

	public static void ShowView(bool showEffert = false)
	{
		// An already active window is reopened with false, so the effect is not requested twice.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<NNAllResultUI>("Nn/NNAllResultUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Nn/NNAllResultUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
