/*
 * Implements pull-to-load for three scrolling lists owned by CZFLController.UI. Every frame Update
 * makes sure jiazaiText is bound and then calls OnClick. OnClick acts only while the shared IsSend
 * flag is set, and it hands buttoncount to ReqMoreChild. ReqMoreChild measures the chosen panel's
 * grid against its parent. Once the grid has been dragged far enough, it shows jiazaiText, and on
 * mouse release it asks that panel for more children and clears IsSend.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CZScroll : MonoBehaviour
{
    /// <summary>
    /// Loading hint shown when the grid is pulled past the threshold. If it is left unset in the
    /// inspector, the first Update looks it up from the child named "Text".
    /// </summary>
    public Text jiazaiText;
    void Update()
    {
        if (jiazaiText == null)
        {
            jiazaiText = transform.Find("Text").GetComponent<Text>();
        }
        // Runs every frame, so the pull check is re-evaluated continuously for as long as IsSend
        // stays true.
        OnClick();
    }

    public void OnClick()
    {

        if (CZFLController.UI.IsSend)
        {
            // buttoncount picks the panel: 1 is tg, 2 is fl and 3 is jl. Any other value does
            // nothing.
            ReqMoreChild(CZFLController.UI.buttoncount);
        }
    }
    public void ReqMoreChild(int type)
    {
        switch (type)
        {
            case 1:
                if (CZFLController.UI == null)
                {
                    Debug.Log("CZFLController.UI  为空");
                }
                if (CZFLController.UI.tg == null)
                {
                    Debug.Log("CZFLController.UI.tg  为空");
                }
                if (CZFLController.UI.tg.grid == null)
                {
                    Debug.Log("CZFLController.UI.tg.grid  为空");
                }
                Vector2 size = CZFLController.UI.tg.grid.GetComponent<RectTransform>().sizeDelta;
                Vector2 size1 = CZFLController.UI.tg.grid.parent.GetComponent<RectTransform>().sizeDelta;
                // Only content taller than its parent can be over-pulled. Otherwise jiazaiText
                // keeps whatever state it already had.
                if (size.y > size1.y)
                {
                    // The division binds first. With a grid height of 1000 and a parent height of
                    // 400, the subtracted amount is 1000 - 200 = 800, so the hint appears once
                    // localPosition.y exceeds 850.
                    if (CZFLController.UI.tg.grid.transform.localPosition.y - (size.y - size1.y / 2) > 50)
                    {
                        jiazaiText.gameObject.SetActive(true);
                        // The request fires only on the frame the left mouse button is released
                        // while the grid is still past the threshold. Clearing IsSend stops
                        // OnClick from reaching here again until IsSend is set back to true.
                        if (Input.GetMouseButtonUp(0))
                        {
                            CZFLController.UI.tg.ReqChild();
                            CZFLController.UI.IsSend = false;

                        }
                    }
                    else
                    {
                        jiazaiText.gameObject.SetActive(false);
                    }
                }
                break;
            case 2:
                if (CZFLController.UI == null)
                {
                    Debug.Log("CZFLController.UI  为空");
                }
                if (CZFLController.UI.fl == null)
                {
                    Debug.Log("CZFLController.UI.fl  为空");
                }
                if (CZFLController.UI.fl.grid == null)
                {
                    Debug.Log("CZFLController.UI.fl.grid  为空");
                }

                Vector2 size1_1 = CZFLController.UI.fl.grid.GetComponent<RectTransform>().sizeDelta;
                Vector2 size2_1 = CZFLController.UI.fl.grid.parent.GetComponent<RectTransform>().sizeDelta;
                // Same pull-to-load check as case 1, applied to the fl panel's grid.
                if (size1_1.y > size2_1.y)
                {
                    if (CZFLController.UI.fl.grid.transform.localPosition.y - (size1_1.y - size2_1.y / 2) > 50)
                    {
                        jiazaiText.gameObject.SetActive(true);
                        if (Input.GetMouseButtonUp(0))
                        {
                            CZFLController.UI.fl.ReqChild();
                            CZFLController.UI.IsSend = false;

                        }
                    }
                    else
                    {
                        jiazaiText.gameObject.SetActive(false);
                    }
                }
                break;
            case 3:
                if (CZFLController.UI == null)
                {
                    Debug.Log("CZFLController.UI  为空");
                }
                if (CZFLController.UI.jl == null)
                {
                    Debug.Log("CZFLController.UI.jl  为空");
                }
                if (CZFLController.UI.jl.grid == null)
                {
                    Debug.Log("CZFLController.UI.jl.grid  为空");
                }
                Vector2 size1_2 = CZFLController.UI.jl.grid.GetComponent<RectTransform>().sizeDelta;
                Vector2 size2_2 = CZFLController.UI.jl.grid.parent.GetComponent<RectTransform>().sizeDelta;
                // Same check again, for the jl panel's grid.
                if (size1_2.y > size2_2.y)
                {
                    if (CZFLController.UI.jl.grid.transform.localPosition.y - (size1_2.y - size2_2.y / 2) > 50)
                    {
                        jiazaiText.gameObject.SetActive(true);
                        if (Input.GetMouseButtonUp(0))
                        {
                            CZFLController.UI.jl.ReqChild();
                            CZFLController.UI.IsSend = false;

                        }
                    }
                    else
                    {
                        jiazaiText.gameObject.SetActive(false);
                    }
                }
                break;

        }
    }
}
