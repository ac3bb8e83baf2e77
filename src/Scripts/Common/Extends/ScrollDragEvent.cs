/*
 * Checks a scrolled grid each frame and shows the content object as a hint once the grid is pulled
 * far enough past its bottom marker. If the mouse is released while past that point, it calls the
 * callback.
 */
using UnityEngine;

public class ScrollDragEvent : MonoBehaviour {
    


    CallBack0 back;
    public RectTransform scrollRect;
    public RectTransform scrollBottom;
    public RectTransform grid;
    public RectTransform content;
	// Use this for initialization
	public void Init(CallBack0 call) {
        back = call;
        if (scrollRect==null)
        {
            scrollRect = GetComponent<RectTransform>();
        }

        
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The grid can pass the threshold only when it is taller than the viewport, and otherwise
        // the hint stays hidden.
        if (grid.sizeDelta.y > scrollRect.sizeDelta.y)
        {
            // Example: scrollBottom at y -500, grid height 800 and content height 100 give a
            // threshold of 400, so the grid must sit above local y 400.
            if (grid.localPosition.y > scrollBottom.localPosition.y + grid.sizeDelta.y + content.sizeDelta.y)
            {
                content.gameObject.SetActive(true);
                if (Input.GetMouseButtonUp(0))
                {
                    if (grid.sizeDelta.y > scrollRect.sizeDelta.y)
                    {
                        if (grid.localPosition.y > scrollBottom.localPosition.y + grid.sizeDelta.y + content.sizeDelta.y)
                        {
                            back();
                        }
                    }
                }
            }
            else
            {
                content.gameObject.SetActive(false);
            }
        }
        else
        {
            content.gameObject.SetActive(false);
        }
	}
}
