/*
 * Animates a packet icon flying to a target transform and picks its sprite by prize state.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedRun : MonoBehaviour
{
    public Transform target;

    public Text goldtext;
    public Image bg;
    public Image show;
    public Image gold;

    //记录距离
    float dis;
    //记录速度
    float speedx;
    float speedy;
    float recordScale;

    TaskInfo info;

    const int constx = 15;
    int index;

    bool go;

    void Awake()
    {
        FindGetChild();
    }

    void FindGetChild()
    {
        goldtext = transform.Find("Text").GetComponent<Text>();
        bg = transform.Find("bg").GetComponent<Image>();
        show = transform.Find("show").GetComponent<Image>();
        gold = transform.Find("gold").GetComponent<Image>();
    }

    /// <summary>
    /// Steps run per frame, so a flight takes 15 frames whatever the frame time.
    /// </summary>
    void Update()
    {
        if (go)
        {
            if (index > 0)
            {
                index--;
                transform.position = transform.position + new Vector3(speedx, speedy);
                float t = (1 - recordScale) / constx;
                transform.localScale = transform.localScale + new Vector3(t, t, 0);
            }
        }
    }

    public void Set(TaskInfo info, int prizeCount, bool showBg)
    {
        // A prizeCount above zero loads the haveopen sprite; zero or less loads canopen.
        bg.gameObject.SetActive(showBg);

        if (prizeCount > 0)
        {
            show.sprite = Resources.Load<Sprite>("redchip/haveopen");
        }
        else
        {
            show.sprite = Resources.Load<Sprite>("redchip/canopen");
        }
    }

    /// <summary>
    /// Splits the offset to target into 15 equal steps and sets a per-step scale gain of (1 - start
    /// scale) / 15, so x and y scale reach 1 on arrival. A start of 0.4 grows by 0.04 per frame.
    /// target's position is read only here.
    /// </summary>
    public void Go(Transform target)
    {
        this.target = target;
        Vector3 target2 = target.position - transform.position;
        dis = Vector3.Distance(transform.position, target.position);

        recordScale = transform.localScale.x;

        speedx = target2.x / constx;
        speedy = target2.y / constx;

        go = true;
        index = constx;
    }
}
