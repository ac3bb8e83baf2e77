/*
 * Draws one bar of a record chart. Its height and vertical offset scale with info.win divided by
 * ZhanjiController.UI.maxAbsCount, using the hong sprite for positive values and lv otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhanjiItem : MonoBehaviour
{
    public Image ma;
    public int winCount;
    double angle; float dis; float rangle;
    void FindGetChild()
    {
        ma = transform.Find("ma").GetComponent<Image>();
    }


    public void UpdateUI(StockRecordInfo.item info)
    {
        // Looks up the child named ma on first use if the field was not assigned.
        if (ma == null) FindGetChild();
        winCount = (int)info.win;

        if (ZhanjiController.UI.maxAbsCount > 0)
        {
            // Height is |160 r| with a floor of 1, and the y offset is 80 r, half the height with
            // its sign. So r = 0.25 gives height 40 at y 20, and r = -0.25 gives height 40 at y
            // -20.
            float r = info.win / ZhanjiController.UI.maxAbsCount;
            if (Mathf.Abs(r * 160) > 1)
            {
                ma.GetComponent<RectTransform>().sizeDelta = new Vector2(15, Mathf.Abs(160 * r));
            }
            else
            {
                ma.GetComponent<RectTransform>().sizeDelta = new Vector2(15, 1);
            }
            if (r > 0)
            {
                ma.sprite = Resources.Load<Sprite>("stock/hong");
            }
            else
            {
                ma.sprite = Resources.Load<Sprite>("stock/lv");
            }
            ma.transform.localPosition = new Vector3(0, r * 80);
        }
        else
        {
            // When there is no positive maximum, the bar collapses to a 1-unit lv bar at the
            // origin.
            ma.GetComponent<RectTransform>().sizeDelta = new Vector2(15, 1);
            ma.sprite = Resources.Load<Sprite>("stock/lv");
            ma.transform.localPosition = new Vector3(0, 0);
        }
    }
}
