/*
 * Opens, closes and hides the Chehang result window, and keeps the static result totals in info.
 */
using UnityEngine;

public class ChehangResultController  {
	public static ChehangResultUI UI;
	public static void ShowView(bool showEffert = false)
	{
		
		if(UI!=null&&UI.gameObject.activeSelf)
		{
			showEffert = false;
		}
		
		UI = WindowsManager.OpenWindow<ChehangResultUI>("Ch/ChehangResultUI");
		UI.ShowEffert(showEffert);
	}
	public static void CloseView()
	{
		WindowsManager.Close("Ch/ChehangResultUI");
		UI = null;
		
	}
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    /// <summary>
    /// Created once when the class is first used and never replaced here, so every reader shares
    /// one instance whose values survive opening and closing the window.
    /// </summary>
    public static ChehangResultInfo info=new ChehangResultInfo();
}

/// <summary>
/// Plain holder of long amounts for one result, with every field starting at 0.
/// </summary>
public class ChehangResultInfo
{
    public long selfBet;//自己下注
    public long SelfWin;//自己赢
    public long bankerBet;//庄家下注
    public long bankerWin; //庄家赢
    public long reallyWin; //合计
}
