public class ShopController
{
	public static ShopUI UI = null;

	public static void ShowView(bool showEffert = false)
	{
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
