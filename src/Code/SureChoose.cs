/*
 * Both buttons turn the linked toggle off and refresh its display through UpdateTarget.
 */
using UnityEngine;
using MY;
public class SureChoose : MonoBehaviour
{
    public MyToggle mytoggle;
    public void Sure()
    {
        mytoggle.isOn = false;
        mytoggle.UpdateTarget();
    }
    public void Quxiao()
    {
        mytoggle.isOn = false;
        mytoggle.UpdateTarget();
    }

}
