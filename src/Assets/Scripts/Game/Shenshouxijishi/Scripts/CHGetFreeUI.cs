/*
 * Window whose cancel button hides it through WindowBase.HideWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHGetFreeUI : WindowBase
{
    public void OnClickGetGold()
    {
        
    }


    public void OnClickCancel()
    {
        HideWindow();
    }
}
