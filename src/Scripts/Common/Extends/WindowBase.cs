/*
 * A base class for window components that passes hide and effect requests for this window to
 * CommonController.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowBase : MonoBehaviour
{
    public void HideWindow()
    {
        CommonController.HideView(this);
    }
   public void ShowEffert(bool show =true)
    {
        if(show)
        CommonController.ShowEffert(this);
    }
    public void  Init(GameObject obj)
    {

    }


}
