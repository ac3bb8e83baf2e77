/// <summary>
/// Keeps the NNGameUI window in UI; ShowView passes showEffert through unless UI already refers to
/// an active window, in which case it passes false.
/// </summary>
public class NNGameController
{
	public static NNGameUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<NNGameUI>("Nn/NNGameUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Nn/NNGameUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
