/// <summary>
/// Opens, closes or hides the NNSingleResultUI window at "Nn/NNSingleResultUI", remembering it in
/// the static UI field.
/// </summary>
public class NNSingleResultController
{
	public static NNSingleResultUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			// Reopening a window that is already showing passes false, so the effect is not
			// requested again.
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<NNSingleResultUI>("Nn/NNSingleResultUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Nn/NNSingleResultUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
