/*
 * Scrolls a Text leftward across its parent in an endless loop, moving it by speed / 50 each frame
 * and wrapping it back to the right once it has fully left the left side.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunText : MonoBehaviour {

    public float speed = -100;

    float parx;

    RectTransform selfRect;
    // Use this for initialization
    void Start () {
        selfRect = transform.GetComponent<RectTransform>();
        // The parent width is read once in Start, so a later resize does not move the wrap points.
        parx = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
    }
	
	// Update is called once per frame
	void Update () {
        if (transform.localPosition.x > -(parx / 2) - selfRect.sizeDelta.x / 2)
        {
            transform.localPosition += new Vector3(speed, 0) / 50;
        }
        else
        {
            // The restart point is the mirror of the exit point, so the loop is symmetric.
            transform.localPosition = new Vector3(parx / 2 + selfRect.sizeDelta.x / 2, 0);
        }
	}

    /// <summary>
    /// SetText activates the object and restarts the scroll from the parent's right edge.
    /// </summary>
    public void SetText(string str)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = str;
        transform.localPosition = new Vector3(transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
    }
}
