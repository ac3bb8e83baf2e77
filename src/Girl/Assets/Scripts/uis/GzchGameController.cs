/*
 * Opens, closes and hides the Gzch game window, and holds the static result totals in info.
 */
using UnityEngine;

public class GzchGameController :MonoBehaviour
{
	public static GzchGameUI UI;
    /// <summary>
    /// Created once and never replaced here, so its values are shared by every reader and outlive
    /// CloseView.
    /// </summary>
    public static GzchResultInfo info= new GzchResultInfo();
	public static void ShowView(bool showEffert = false)
	{

		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}

		UI = WindowsManager.OpenWindow<GzchGameUI>("Gzch/GzchGameUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Gzch/GzchGameUI");
        UI = null;
    }
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }

}


/// <summary>
/// Plain holder of long amounts for one result, with every field starting at 0.
/// </summary>
public class GzchResultInfo
{
    public long selfBet;//自己下注
    public long SelfWin;//自己赢
    public long bankerBet;//庄家下注
    public long bankerWin; //庄家赢
    public long reallyWin; //合计
}
