/// <summary>
/// Keeps one static reference to the KefuUI window at "Hall/KefuUI": ShowView opens and stores it,
/// CloseView closes it and clears UI.
/// </summary>
public class KefuController
{
	public static KefuUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<KefuUI>("Hall/KefuUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/KefuUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
