/// <summary>
/// Tracks the PpcGameUI window and a static PpcResultInfo in info, created once at class load;
/// CloseView leaves info untouched.
/// </summary>
public class PpcGameController
{
	public static PpcGameUI UI = null;

	public static PpcResultInfo info = new PpcResultInfo();

	public static void ShowView(bool showEffert = false)
	{
		if (UI != null && UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		UI = WindowsManager.OpenWindow<PpcGameUI>("Ppc/PpcGameUI");
		UI.ShowEffert(showEffert);
	}

	public static void CloseView()
	{
		WindowsManager.Close("Ppc/PpcGameUI");
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
