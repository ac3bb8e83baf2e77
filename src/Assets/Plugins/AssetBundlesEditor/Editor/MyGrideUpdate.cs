/*
 * Lays out this object's children in a line or a wrapped grid, horizontally or vertically, by
 * giving each child a localPosition equal to a start offset plus fixed disX/disY steps. RePostion
 * drives it all: it refreshes the child list through ReObjs, optionally resizes this RectTransform
 * through RSize, then works out where the first child goes and walks the list. OnEnable runs one
 * layout and switches the component off, so re-enabling re-runs it. Outside play mode,
 * OnDrawGizmos repeats the layout each time the Scene view draws gizmos.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MY
{
    public class MyGrideUpdate : MonoBehaviour
    {
        public Direction startType = Direction.leftToRingh;
        /// <summary>
        /// Each RePostion call overwrites this with its argument, and both built-in callers pass
        /// true.
        /// </summary>
        public bool RemoveHide = true;
        /// <summary>
        /// Items per row (horizontal) or per column (vertical) when MoreLine is set; it must be
        /// nonzero then, since RePostion and RSize take a remainder by it.
        /// </summary>
        public int onceLineCount = 2;
        /// <summary>
        /// Row step in horizontal mode and item step in vertical mode; the negative default moves
        /// later rows down.
        /// </summary>
        public float disY = -50f;
        public float disX = 50f;
        public Vector2 spacing = new Vector2(0.0f, 0.0f);
        private List<Transform> objs = new List<Transform>();
        public LineType type;
        public bool MoreLine;
        public bool startWith;
        public bool rsize;
        public bool itemSize;

        /// <summary>
        /// Lays out once and turns itself off, so later child changes are ignored until it is
        /// enabled again or RePostion is called.
        /// </summary>
        private void OnEnable()
        {
            this.RePostion(true);
            if (!this.enabled)
                return;
            this.enabled = false;
        }

        /// <summary>
        /// Keeps hierarchy order; with RemoveHide, only children whose own activeSelf is true are
        /// kept.
        /// </summary>
        private void ReObjs()
        {
            this.objs = new List<Transform>();
            for (int index = 0; index < this.transform.childCount; ++index)
            {
                if (this.RemoveHide)
                {
                    if (this.transform.GetChild(index).gameObject.activeSelf)
                        this.objs.Add(this.transform.GetChild(index));
                }
                else
                    this.objs.Add(this.transform.GetChild(index));
            }
        }

        public void RePostion(bool removeHide = true)
        {
            this.RemoveHide = removeHide;
            // ReObjs must come first because RSize's itemSize sums read objs, and the parent is
            // resized before placement so the startWith offsets below read the new sizeDelta.
            this.ReObjs();
            // 根据children增加父对象的size
            if (this.rsize)
                this.RSize();

            // Horizontal mode uses num1/num3 for start/running x and num4/num6 for start/running
            // y; vertical mode uses num1 for x and num2/num4 for start/running y; num5 counts
            // items placed.
            float num1 = 0.0f;
            float num2 = 0.0f;
            float num3 = 0.0f;
            float num4 = 0.0f;
            int num5 = 0;
            if (this.type == LineType.horizontal)
            {
                switch (this.startType)
                {
                    // Centers the line on x = 0: with 5 items and disX 50, num1 = -(5-1)/2*50 =
                    // -100, giving x = -100, -50, 0, 50, 100. With MoreLine, one full row is
                    // centered instead.
                    case Direction.Center:
                        if (this.MoreLine)
                            num1 = (float) -((double) (this.onceLineCount - 1) / 2.0)*this.disX;
                        else
                            num1 = (float) -((double) this.objs.Count - 1.0) / 2f*this.disX;
                        // Aligns the first row's top with the parent's top; the pivot tests are
                        // exact float compares, so other pivots get no offset.
                        if (this.startWith && this.objs.Count > 0)
                        {
                            if ((double) this.GetComponent<RectTransform>().pivot.y == 1.0)
                                num4 -= this.objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            else if ((double) this.GetComponent<RectTransform>().pivot.y == 0.5)
                                num4 = this.transform.GetComponent<RectTransform>().sizeDelta.y / 2f - this.objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                        }
                        break;
                    // Puts the first child's left edge at x = 0, or with pivot.x 0.5 at the
                    // parent's left edge plus spacing.x: parent 400 wide, child 100, spacing.x 10
                    // gives 50 - 200 + 10 = -140.
                    case Direction.leftToRingh:
                        if (this.startWith && this.objs.Count > 0)
                        {
                            num1 += (this.objs[0].GetComponent<RectTransform>().sizeDelta.x / 2f);
                            if ((double) this.GetComponent<RectTransform>().pivot.x == 0.5)
                            {
                                num1 += (float) (-(double) this.GetComponent<RectTransform>().sizeDelta.x / 2.0);
                                num1 += this.spacing.x;
                            }
                            if ((double) this.GetComponent<RectTransform>().pivot.y == 1.0)
                                num4 -= this.objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                        }
                        break;
                    // Mirror of the left case; the same numbers give 140.
                    case Direction.rightToLeft:
                        if (this.startWith && this.objs.Count > 0)
                        {
                            num1 -= (this.objs[0].GetComponent<RectTransform>().sizeDelta.x / 2f);
                            if ((double) this.GetComponent<RectTransform>().pivot.x == 0.5)
                            {
                                num1 -= (float) (-(double) this.GetComponent<RectTransform>().sizeDelta.x / 2.0);
                                num1 -= this.spacing.x;
                            }
                            if ((double) this.GetComponent<RectTransform>().pivot.y == 1.0)
                                num4 -= this.objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                        }
                        break;
                }

                num3 = num1;
                float num6 = num4 - this.spacing.y;
                foreach (Transform transform in this.objs)
                {
                    // Starts a new row every onceLineCount items: x goes back to the start and y
                    // moves by disY.
                    if (this.MoreLine && num5 > 0 && num5%this.onceLineCount == 0)
                    {
                        num3 = num1;
                        num6 += (float) this.disY;
                    }
                    // A two-argument Vector3 sets z to 0, so any z offset a child had is lost.
                    transform.transform.localPosition = new Vector3(num3, num6);
                    ++num5;
                    switch (this.startType)
                    {
                        case Direction.Center:
                            num3 += (float) this.disX;
                            continue;
                        case Direction.leftToRingh:
                            num3 += (float) this.disX;
                            continue;
                        case Direction.rightToLeft:
                            num3 -= (float) this.disX;
                            continue;
                        default:
                            continue;
                    }
                }
            }
            else
            {
                // Any other type returns here after RSize has already run, so no child moves.
                if (this.type != LineType.vertical)
                    return;
                // With disY -50 and 5 items, num2 = -(4/2 * -50) = 100, and stepping by disY gives
                // y = 100, 50, 0, -50, -100.
                if (this.startType == Direction.Center)
                {
                    if (this.MoreLine)
                        num2 = -((this.onceLineCount - 1) / 2f * this.disY);
                    else
                        num2 = -((this.objs.Count - 1) / 2f * this.disY);
                }
                switch (this.startType)
                {
                    // Top edge at -spacing.y and left edge at x = 0; with pivot.y 0.5 the spacing
                    // cancels and the top meets the parent's top, and pivot.x 0.5 moves to the
                    // parent's left edge.
                    case Direction.leftToRingh:
                        if (this.startWith && this.objs.Count > 0)
                        {
                            num2 -= (this.objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f);
                            num2 -= this.spacing.y;
                            num1 += (this.objs[0].GetComponent<RectTransform>().sizeDelta.x / 2f);
                            if ((double) this.GetComponent<RectTransform>().pivot.y == 0.5)
                            {
                                num2 += (float) ((double) this.GetComponent<RectTransform>().sizeDelta.y / 2.0);
                                num2 += this.spacing.y;
                            }
                            if ((double) this.GetComponent<RectTransform>().pivot.x == 0.5)
                                num1 -= this.GetComponent<RectTransform>().sizeDelta.x / 2f;
                        }
                        break;
                    // Bottom edge at y = 0, or at the parent's bottom when pivot.y is 0.5; items
                    // then climb, because this branch steps by -disY.
                    case Direction.rightToLeft:
                        if (this.startWith && this.objs.Count > 0)
                        {
                            num2 += (this.objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f);
                            if ((double) this.GetComponent<RectTransform>().pivot.y == 0.5)
                                num2 -= (float) ((double) this.GetComponent<RectTransform>().sizeDelta.y / 2.0);
                        }
                        break;
                }
                num4 = num2;
                foreach (Transform transform in this.objs)
                {
                    // Starts a new column: x moves by disX and y goes back to the start.
                    if (this.MoreLine && num5 > 0 && num5%this.onceLineCount == 0)
                    {
                        num1 += (float) this.disX;
                        num4 = num2;
                    }
                    transform.transform.localPosition = new Vector3(num1, num4);
                    // With itemSize, steps go edge to edge, and objs[num5] is the current item
                    // because num5 counts the same list. Heights 40 then 60 with disY 10 under
                    // leftToRingh give y - 20 - (30 + 10) = y - 60, a gap of 10; Center adds no
                    // disY, so edges touch.
                    if (this.itemSize)
                        num4 -= (this.objs[num5].GetComponent<RectTransform>().sizeDelta.y / 2f);
                    ++num5;
                    switch (this.startType)
                    {
                        case Direction.Center:
                            if (this.itemSize && num5 < this.objs.Count)
                            {
                                num4 -= (this.objs[num5].GetComponent<RectTransform>().sizeDelta.y / 2f);
                                continue;
                            }
                            num4 += (float) this.disY;
                            continue;
                        case Direction.leftToRingh:
                            if (this.itemSize && num5 < this.objs.Count)
                            {
                                num4 -= (this.objs[num5].GetComponent<RectTransform>().sizeDelta.y / 2f + this.disY);
                                continue;
                            }
                            num4 += (float) this.disY;
                            continue;
                        case Direction.rightToLeft:
                            num4 -= (float) this.disY;
                            continue;
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// While not playing and enabled, each gizmo pass re-runs the layout, so positions follow
        /// edits live in the Scene view.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (!this.enabled || Application.isPlaying)
                return;
            this.RePostion(true);
        }

        /// <summary>
        /// Sets this sizeDelta from the child count and child 0's size, plus twice spacing on each
        /// axis. Every item is treated as matching child 0 unless itemSize is set.
        /// </summary>
        private void RSize()
        {
            if (!this.MoreLine)
            {
                RectTransform component1 = this.GetComponent<RectTransform>();
                int num1 = 0;
                if (!this.RemoveHide)
                {
                    num1 = this.transform.childCount;
                }
                else
                {
                    for (int index = 0; index < this.transform.childCount; ++index)
                    {
                        if (this.transform.GetChild(index).gameObject.activeSelf)
                            ++num1;
                    }
                }
                if (num1 < 1)
                    return;
                // Child 0 is used even when it is hidden and left out of the count.
                RectTransform component2 = this.transform.GetChild(0).GetComponent<RectTransform>();
                if (this.type == LineType.horizontal)
                {
                    // 3 items, disX 50, child 40 by 40, spacing 5 give width 2*50 + 40 + 10 = 150
                    // and height 40 + 10 = 50.
                    component1.sizeDelta = new Vector2((float) ((num1 - 1)*this.disX + (double) component2.sizeDelta.x + (((double) this.spacing.x*2.0))),
                        (float) ((double) component2.sizeDelta.y + (((double) this.spacing.y*2.0))));
                    if (!this.itemSize)
                        return;
                    // With itemSize, width becomes the plain sum of the widths in objs, with no
                    // spacing.x added.
                    float num2 = 0.0f;
                    foreach (Transform transform in this.objs)
                        num2 += (transform.GetComponent<RectTransform>().sizeDelta.x);
                    Vector2 vector2 = new Vector2(num2, component2.sizeDelta.y + (float) ((double) this.spacing.y*2.0));
                    component1.sizeDelta = vector2;
                }
                else
                {
                    component1.sizeDelta = new Vector2((float) (component2.sizeDelta.x + ((double) this.spacing.x*2.0)),
                        (float) ((num1 - 1)*(double) this.Abs(this.disY) + (double) component2.sizeDelta.y + (((double) this.spacing.y*2.0))));
                    if (!this.itemSize)
                        return;
                    float num2 = 0.0f;
                    // Adding height + disY for each item and then taking away one disY gives total
                    // height plus (n - 1) gaps of disY.
                    foreach (Transform transform in this.objs)
                        num2 += (float) ((double) transform.GetComponent<RectTransform>().sizeDelta.y + (double) this.disY);
                    float num3 = num2 - this.disY;
                    float num4 = num3 + ((float) ((double) this.spacing.y*2.0));
                    component1.sizeDelta = new Vector2((float) (component2.sizeDelta.x + ((double) this.spacing.x*2.0)), num4);
                }
            }
            else
            {
                RectTransform component1 = this.GetComponent<RectTransform>();
                int num1 = 0;
                if (!this.RemoveHide)
                {
                    num1 = this.transform.childCount;
                }
                else
                {
                    for (int index = 0; index < this.transform.childCount; ++index)
                    {
                        if (this.transform.GetChild(index).gameObject.activeSelf)
                            ++num1;
                    }
                }
                if (num1 < 1)
                    return;
                // Rounds the line count up: 5 items at 2 per line give 3.
                int num3 = num1%this.onceLineCount != 0 ? num1/this.onceLineCount + 1 : num1/this.onceLineCount;
                RectTransform component2 = this.transform.GetChild(0).GetComponent<RectTransform>();
                if (this.type == LineType.horizontal)
                {
                    // The width covers one full row and the height covers all rows; the vertical
                    // branch swaps the two counts.
                    component1.sizeDelta = new Vector2((float) ((this.onceLineCount - 1)*(double) this.Abs(this.disX) + (double) component2.sizeDelta.x + (((double) this.spacing.x*2.0))),
                        (float) ((num3 - 1)*(double) this.Abs(this.disY) + (double) component2.sizeDelta.y + (((double) this.spacing.y*2.0))));
                }
                else
                {
                    component1.sizeDelta = new Vector2((float) ((num3 - 1)*(double) this.Abs(this.disX) + (double) component2.sizeDelta.x + (((double) this.spacing.x*2.0))),
                        (float) ((this.onceLineCount - 1)*(double) this.Abs(this.disY) + (double) component2.sizeDelta.y + (((double) this.spacing.y*2.0))));
                }
            }
        }

        public int Abs(int a)
        {
            if (a < 0)
                a = -a;
            return a;
        }

        /// <summary>
        /// NaN and -0 fail the &lt; 0 test and are returned unchanged.
        /// </summary>
        public float Abs(float a)
        {
            if ((double) a < 0.0)
                a = -a;
            return a;
        }
    }
}
