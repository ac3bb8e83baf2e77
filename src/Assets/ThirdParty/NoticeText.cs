/*
 * Scrolls a Text leftward across its parent a set number of times and then hides the grandparent
 * panel. Get shows the panel and places the text at the parent's right edge; Update moves it by
 * speed / 50 each frame, so the default -100 moves 2 units per frame regardless of frame time.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeText : MonoBehaviour {

    public int round = 1;
    public float speed = -100;
    public bool isRun;
    float parx;
    RectTransform selfRect;

    int nowRound;
    void Awake()
    {
        selfRect = transform.GetComponent<RectTransform>();
        parx = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
    }
    
    public void Get(string str)
    {
        // An empty message leaves the panel as it is and starts no scroll.
        if (string.IsNullOrEmpty(str))
        {
            Debug.Log("没有消息了");
            return;
        }
        transform.parent.parent.gameObject.SetActive(true);
        nowRound = 0;
        SetText(str);
        isRun = true;
    }

    void Update () {
        // The pass ends once the text has moved its own width past the parent's left half-width.
        if (transform.localPosition.x > -(parx / 2) - selfRect.sizeDelta.x)
        {
            transform.localPosition += new Vector3(speed, 0) / 50;
        }
        else
        {
            nowRound++;
            transform.localPosition = new Vector3(transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
            // nowRound counts finished passes; with round = 1 the panel closes after the first.
            if(nowRound >= round)
            {
                CloseRun();
            }
        }
	}

    void CloseRun()
    {
        isRun = false;
        transform.parent.parent.gameObject.SetActive(false);
    }

    void SetText(string str)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = str;
        transform.localPosition = new Vector3(transform.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
    }
}
