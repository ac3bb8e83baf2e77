/*
 * Drives a scrolling stock chart from touch and mouse input. A press held over half a second shows
 * a detail overlay snapped to the nearest chart item. Dragging either scrolls the chart or, once
 * the overlay is up, moves it. A two-finger pinch changes the item spacing Xsize. All chart state
 * lives in StockGameController.UI; this component reads positions and calls its refresh methods.
 * OnPointerDown arms a timer that LateUpdate advances, OnPointerUp hides the overlay, and the two
 * flag makes OnDrag ignore drags while a pinch is active.
 */
using System.Collections;
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StockScroll : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public StockItem item;
    public bool two;
    public bool down;
    public bool isShowLine;
    public bool mark;
    /// <summary>
    /// Seconds the pointer has been held; past 0.5 it counts as a long press.
    /// </summary>
    public float downTime;
    /// <summary>
    /// Read lazily the first time the overlay is shown, whenever either cached width is still zero.
    /// </summary>
    Vector2 thisSize;
    Vector2 targetSize;
    Vector2 OnClickPointer;
    Vector2 ScaleImagePos;

    int firstindex;
    int endindex;
    /// <summary>
    /// Pinch step count from ChangeScale: one step per 60 pixels of change in horizontal finger
    /// distance.
    /// </summary>
    int xs;
    int nowxs; //滑动前的x间隔数量
    int jlxs; //滑动记录下的x间隔数量

    /// <summary>
    /// Snapshots taken when the second finger lands, so pinch distance is measured from the start
    /// of the gesture, not frame to frame.
    /// </summary>
    Touch oldTouch1;
    Touch oldTouch2;

    private void LateUpdate()
    {
        if(down)
        {
            downTime += Time.deltaTime;
            if(downTime > 0.5f)
            {
                down = false;
                isShowLine = true;
                StockGameController.UI.daysdata.gameObject.SetActive(true);
                StockGameController.UI.daysImage.gameObject.SetActive(true);
                StockGameController.UI.scaleImage.gameObject.SetActive(true);
                if (thisSize.x == 0 || targetSize.x == 0)
                {
                    thisSize = transform.GetComponent<RectTransform>().sizeDelta;
                    targetSize = StockGameController.UI.daysdata.transform.GetComponent<RectTransform>().sizeDelta;
                }
                // Places the panel on the side away from the finger. With thisSize.x 800 and
                // targetSize.x 200, a press right of this object's position gives x = -400 + 100 -
                // 25 = -325; otherwise x = 400 - 100 = 300.
                if (OnClickPointer.x > transform.position.x)
                {
                    StockGameController.UI.daysdata.transform.localPosition = new Vector2(- thisSize.x / 2 + targetSize.x / 2 - 25, 80);
                }
                else
                {
                    StockGameController.UI.daysdata.transform.localPosition = new Vector2(thisSize.x / 2 - targetSize.x / 2, 80);
                }
                // Uses the position stored in OnPointerDown, so the overlay snaps to the item
                // nearest where the press began.
                item = PointerItem();
                int n = item.index;
                // The 80-unit lift is scaled by Screen.height / 720 in integer math, so a
                // 1080-pixel screen gives 120.
                StockGameController.UI.daysImage.transform.position = StockGameController.UI.stockitems[n].transform.position + new Vector3(0, 80 * Screen.height/720);
                StockGameController.UI.scaleImage.transform.position = new Vector3(ScaleImagePos.x, item.pan.transform.position.y);
                StockGameController.UI.OnClickDaysData(n);
                // Turning off horizontal scrolling lets later drags move the overlay instead of
                // the chart.
                transform.GetComponent<ScrollRect>().horizontal = false;
            }
        }

        ChangeScale();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (two)
        {
            return;
        }
        // Any drag cancels a pending long press.
        down = false;
        downTime = 0;
        StockGameController.UI.SlideNewJia();
        // Day items are rebuilt only when the first or last visible item, or the spacing, has
        // changed since the last rebuild.
        if (firstindex != StockGameController.UI.rightstockitems[0].index ||
            endindex != StockGameController.UI.rightstockitems[StockGameController.UI.rightstockitems.Count -1].index ||
            nowxs != StockGameController.UI.Xsize + xs)
        {
            firstindex = StockGameController.UI.rightstockitems[0].index;
            endindex = StockGameController.UI.rightstockitems[StockGameController.UI.rightstockitems.Count - 1].index;
            StockGameController.UI.SlideNewJia();
            StockGameController.UI.UpDateDaysItem();
        }
        if(isShowLine)
        {
            StockGameController.UI.daysdata.gameObject.SetActive(true);
            StockGameController.UI.daysImage.gameObject.SetActive(true);
            StockGameController.UI.scaleImage.gameObject.SetActive(true);
            if (thisSize.x == 0 || targetSize.x == 0)
            {
                thisSize = transform.GetComponent<RectTransform>().sizeDelta;
                targetSize = StockGameController.UI.daysdata.transform.GetComponent<RectTransform>().sizeDelta;
            }
            if (eventData.position.x > transform.position.x)
            {
                StockGameController.UI.daysdata.transform.localPosition = new Vector2(-thisSize.x / 2 + targetSize.x / 2 - 25, 80);
            }
            else
            {
                StockGameController.UI.daysdata.transform.localPosition = new Vector2(thisSize.x / 2 - targetSize.x / 2, 80);
            }
            // Updating the stored pointer makes PointerItem follow the finger while dragging.
            OnClickPointer = eventData.position;
            item = PointerItem();
            int n = item.index;
            StockGameController.UI.daysImage.transform.position = StockGameController.UI.stockitems[n].transform.position + new Vector3(0, 80 * Screen.height / 720);
            StockGameController.UI.scaleImage.transform.position = new Vector3(ScaleImagePos.x, item.pan.transform.position.y);
            StockGameController.UI.OnClickDaysData(n);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // With no items, presses are ignored; PointerItem would fail on an empty list because it
        // reads stockitems[0].
        if (StockGameController.UI.stockitems.Count > 0)
        {
            down = true;
            OnClickPointer = eventData.position;
            
            nowxs = StockGameController.UI.Xsize;
        }

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if(StockGameController.UI.stockitems.Count > 0)
        {
            // Release hides the overlay, refreshes the chart and restores horizontal scrolling.
            item = null;
            StockGameController.UI.daysdata.gameObject.SetActive(false);
            StockGameController.UI.daysImage.gameObject.SetActive(false);
            StockGameController.UI.scaleImage.gameObject.SetActive(false);
            StockGameController.UI.SlideNewJia();
            StockGameController.UI.UpDateDaysItem();
            downTime = 0;
            down = false;
            isShowLine = false;
            transform.GetComponent<ScrollRect>().horizontal = true;
        }
    }

    /// <summary>
    /// Returns the item nearest the stored pointer by horizontal distance. Because the test is
    /// &lt;=, ties go to the later item: for items at x 100 and 140 and a pointer at 120, it
    /// returns the one at 140.
    /// </summary>
    public StockItem PointerItem()
    {
        StockItem retItem = null;
        float dis = Mathf.Abs(StockGameController.UI.stockitems[0].transform.position.x - OnClickPointer.x);
        foreach (var item in StockGameController.UI.stockitems)
        {
            float ndis = Mathf.Abs(item.transform.position.x - OnClickPointer.x);
            if (ndis <= dis)
            {
                dis = ndis;
                retItem = item;
            }
        }
        return retItem;
    }

    //双点缩放
    void ChangeScale()
    {
        //如果触摸数不大于1
        if (Input.touchCount <= 1)
        {
            // mark is set while a pinch runs, so the delayed refresh starts once when the pinch
            // ends.
            two = false;
            if (mark)
            {
                mark = false;
                StartCoroutine(WaitUpdate());
            }
            return;
        }
        mark = true;
        //如果触摸数大于1
        two = true;
        down = false;
        downTime = 0;
        //获取屏幕中第一个手指和第二个手指的信息
        Touch newTouch1 = Input.GetTouch(0);
        Touch newTouch2 = Input.GetTouch(1);

        // When the second finger begins, the baseline touches and spacing are recorded.
        if (newTouch2.phase == TouchPhase.Began)
        {
            oldTouch2 = newTouch2;
            oldTouch1 = newTouch1;
            jlxs = StockGameController.UI.Xsize;
        }

        //两个距离之差，为正表示当前触摸以前大，为负表示以前小
        float oldDistance = Mathf.Abs(oldTouch1.position.x - oldTouch2.position.x);
        float newDistance = Mathf.Abs(newTouch1.position.x - newTouch2.position.x);

        // Integer cast truncates toward zero: a distance going from 200 to 330 gives 2, and from
        // 330 to 200 gives -2.
        xs = (int)((newDistance - oldDistance) / 60);

        if(nowxs != jlxs + xs)
        {
            // Spacing grows only while below 79 and is clamped to 79. From jlxs 78 and xs 3, Xsize
            // becomes 79 while nowxs keeps 81. Shrinking is symmetric, with a floor of 3.
            if (xs > 0 && StockGameController.UI.Xsize < 79)
            {
                nowxs = jlxs + xs;
                StockGameController.UI.Xsize = nowxs;
                if(StockGameController.UI.Xsize > 79)
                {
                    StockGameController.UI.Xsize = 79;
                }
                // The grid step is one more than the spacing, so Xsize 12 gives disX 13.
                StockGameController.UI.grid.GetComponent<MyGrideUpdate>().disX = StockGameController.UI.Xsize + 1;
                StockGameController.UI.grid.GetComponent<MyGrideUpdate>().RePostion(true);
            }
            if (xs <0 &&  StockGameController.UI.Xsize >3)
            {
                nowxs = jlxs + xs;
                StockGameController.UI.Xsize = nowxs;
                if (StockGameController.UI.Xsize < 3)
                {
                    StockGameController.UI.Xsize = 3;
                }
                StockGameController.UI.grid.GetComponent<MyGrideUpdate>().disX = StockGameController.UI.Xsize + 1;
                StockGameController.UI.grid.GetComponent<MyGrideUpdate>().RePostion(true);
            }

            StockGameController.UI.ShowRightItem();
            StockGameController.UI.RecordRightItem();
            StockGameController.UI.UpDateDaysItem();
        }

        // These refreshes run on every pinch frame, whether or not the spacing changed.
        StockGameController.UI.ShowRightItem();
        StockGameController.UI.RecordRightItem();
        StockGameController.UI.UpDateDaysItem();
    }
    /// <summary>
    /// Waits two fixed-update steps after the pinch ends before recording the visible items and
    /// refreshing the day items.
    /// </summary>
    IEnumerator WaitUpdate()
    {
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        StockGameController.UI.RecordRightItem();
        StockGameController.UI.UpDateDaysItem();
    }
}
