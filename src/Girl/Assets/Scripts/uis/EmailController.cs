/*
 * Static helpers that open, close and hide the email window under the Hall path, holding it in UI.
 */
using UnityEngine;


public class EmailController  {
	public static EmailUI UI;
    public static void ShowView(bool showEffert = false)
    {
        
        if(UI!=null&&UI.gameObject.activeSelf)
        {
            showEffert = false;
        }
        
        UI = WindowsManager.OpenWindow<EmailUI>("Hall/EmailUI");
        UI.ShowEffert(showEffert);
    }
    public static void CloseView()
    {
        WindowsManager.Close("Hall/EmailUI");
        UI = null;
        
    }
    /// <summary>
    /// Unlike CloseView, this keeps UI, so a following ShowView sees the window as inactive.
    /// </summary>
    public static void HideView()
    {
        UI.gameObject.SetActive(false);

    }
    
    
    
}
