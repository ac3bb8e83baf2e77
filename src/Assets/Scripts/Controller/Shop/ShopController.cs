/// <summary>
/// Keeps the ShopUI window at "Hall/ShopUI" in UI and opens, closes or hides it.
/// </summary>
public class ShopController
{
	public static ShopUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
		// Skips the effect for a window already on screen.
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<ShopUI>("Hall/ShopUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Hall/ShopUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
