/// <summary>
/// Holds the MJSingleResultUI window opened by its WindowEnum key; here ShowView takes no effect
/// flag and never calls ShowEffert.
/// </summary>
public class MJSingleResultController
{
	public static MJSingleResultUI UI = null;

	public static void ShowView()
	{
		UI = WindowsManager.OpenWindow<MJSingleResultUI>(WindowEnum.mjsingleresultui);
	}

	public static void CloseView()
	{
		WindowsManager.Close(WindowEnum.mjsingleresultui);
		UI = null;
	}

	public static void HideView()
	{
		UI.gameObject.SetActive(false);
	}
}
