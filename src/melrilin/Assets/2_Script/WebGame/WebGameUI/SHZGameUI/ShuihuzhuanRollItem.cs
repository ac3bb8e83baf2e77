/*
 * Animates one vertical slot reel of five UI images that scrolls at a fixed speed and then slows
 * to a stop on three chosen result images. Awake collects the child images, reads the row spacing
 * from MyGrideUpdate and shows random sprites. Init binds the owning SHZAllRoll and restores child
 * order, and OnStart shuffles the sprites and starts the roll. The owner calls UpdateByBase on
 * every step: once Get is true and the cached child is near y 0, speed falls and the result
 * sprites are swapped in as images wrap. SetGray switches the results to gray sprites, and NowStop
 * lands on the results at once without scrolling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MY;
public class ShuihuzhuanRollItem : MonoBehaviour
{
    bool roll = false; //  滚动标志

    float startSpeed = 29f;

    public List<Image> imgs = new List<Image>();  //  子图片数组

    float nowSpeed = 30f;   //  当前速度
    /// <summary>
    /// With 5 the wrap threshold in UpdateByBase is (4 + 0.2) * disy / 2 = 2.1 times disy.
    /// </summary>
    int count = 5;

    float disy;    //  子图片偏移量
    Transform t;
    float r;    //  单个图片的大小
    Transform child0;

    SHZAllRoll baseui;

    [HideInInspector]
    public bool Get = false;

    float onceReduce = 0f;

    bool canReduce = false;   //   减速结束的标志
    /// <summary>
    /// Result ids: entry 2 goes to imgs[0], entry 0 to imgs[3] and entry 1 to imgs[4], so at least
    /// three entries are needed.
    /// </summary>
    List<int> recordImage;
    bool shake = false;
    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            imgs.Add(transform.GetChild(i).GetComponent<Image>());
        }
        r = imgs[0].GetComponent<RectTransform>().sizeDelta.y;
        disy = GetComponent<MyGrideUpdate>().disY;

        child0 = transform.GetChild(2);
        // This local t is the number of slowdown steps and hides the Transform field t.
        float t = 30;
        // 29 / 30 / 0.99 is about 0.976, so speed is 0.68 after 29 steps and falls below zero on
        // the 30th.
        onceReduce = startSpeed / t / .99f;

        // Distance covered by a linear slowdown from startSpeed to zero over t steps: 870 - 435 =
        // 435. It is only printed.
        float dis = startSpeed * t - startSpeed * t / 2f;
        print("路程   " + dis + " 减速度  " + onceReduce + "  需要速度  " + startSpeed);

        RanShow();
    }

    //  随机显示
    void RanShow()
    {
        List<int> imgs = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            // Draws ids from 1 to 9 for imgs[1] through imgs[3].
            imgs.Add(Random.Range(1, 10));
        }

        for (int i = 1; i < 4; i++)
        {
            SetImage(i, imgs[i - 1], "l");
        }
    }

    public void Init(SHZAllRoll baseui)
    {
        this.baseui = baseui;
        Get = false;
        roll = false;
        RePosition();
    }

    void RePosition()
    {
        List<Image> needchange = new List<Image>();
        needchange.AddRange(imgs);
        needchange.Reverse();
        foreach (Image img in needchange)
        {
            img.transform.SetAsFirstSibling();
        }
    }

    public void OnStart()
    {
        SetImageM();
        Roll();
    }

    /// <summary>
    /// Each child takes a different id from the pool of nine, with its "l" sprite.
    /// </summary>
    void SetImageM()
    {
        List<int> newImgs = new List<int>();
        List<int> imgOrigins = new List<int>();
        imgOrigins.Add(1);
        imgOrigins.Add(2);
        imgOrigins.Add(3);
        imgOrigins.Add(4);
        imgOrigins.Add(5);
        imgOrigins.Add(6);
        imgOrigins.Add(7);
        imgOrigins.Add(8);
        imgOrigins.Add(9);
        List<int> imgsOrigin = imgOrigins;
        for (int i = 0; i < transform.childCount; i++)
        {
            int index = Random.Range(0, imgsOrigin.Count);
            newImgs.Add(imgsOrigin[index]);
            imgsOrigin.RemoveAt(index);
        }

        for (int i = 0; i < newImgs.Count; i++)
        {
            Sprite ims = Resources.Load<Sprite>("shz/card/" + newImgs[i].ToString() + "l");
            if (ims != null)
                imgs[i].sprite = ims;
            else
                Debug.LogError("shz/card/" + i.ToString() + "m");
        }
    }

    /// <summary>
    /// Needs recordImage set first, by SetRecordImage or NowStop.
    /// </summary>
    public void SetGray()
    {
        SetImage(0, recordImage[2], "g");
        SetImage(3, recordImage[0], "g");
        SetImage(4, recordImage[1], "g");
    }

    public void Roll()
    {
        roll = true;
        nowSpeed = startSpeed;
        canReduce = false;
        Get = false;

    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        print("get  " + Time.time);
        Get = true;
    }
    public void UpdateByBase()
    {
        if (roll)
        {
            Debug.Log(Mathf.Abs(child0.transform.localPosition.y) + "--" + Get);
            // Uses a 0.1 tolerance around y 0 instead of an exact match.
            if (Get && Mathf.Abs(child0.transform.localPosition.y) <= .1f)
            {
                canReduce = true;
            }

            foreach (Image each in imgs)
            {
                each.transform.localPosition -= new Vector3(0, nowSpeed);
            }

            t = transform.GetChild(imgs.Count - 1).transform;
            if (t.localPosition.y < (count - 1 + .2f) * disy / 2)
            {
                t.transform.localPosition = transform.GetChild(0).transform.localPosition + new Vector3(0, -disy);
                t.SetAsFirstSibling();
                // During the slowdown, imgs[3] and imgs[4] take their result sprites when they
                // wrap, and OnChange fires each time imgs[3] wraps.
                if (canReduce)
                {
                    if (t.GetComponent<Image>() == imgs[3])
                    {
                        SetImage(3, recordImage[0], "l");
                        baseui.OnChange();
                    }
                    else if (t.GetComponent<Image>() == imgs[4])
                    {
                        SetImage(4, recordImage[1]);
                    }
                }

            }

            if (canReduce)
            {
                nowSpeed -= onceReduce;
            }

            // Here Trigger does not call OnChange, because that happened while imgs[3] was
            // wrapping.
            if (nowSpeed <= 0)
            {
                roll = false;
                Trigger();
                baseui.OnFinish();
            }

        }
    }


    /// <summary>
    /// imgs[0] gets its result at once, while imgs[3] and imgs[4] get theirs later, as they wrap.
    /// </summary>
    public void SetRecordImage(List<int> rimgs)
    {
        recordImage = rimgs;
        SetImage(0, recordImage[2]);
    }

    /// <summary>
    /// Resources.Load returns null when no sprite exists at the path; after printing the path, that
    /// null is still assigned.
    /// </summary>
    void SetImage(int index, int imgNum, string type = "l")
    {
        Sprite image = Resources.Load<Sprite>("shz/card/" + imgNum + type);
        if (image == null)
            print("path  :  " + "shz/card/" + imgNum + type);
        imgs[index].sprite = image;
    }

    void Trigger()
    {
        GetComponent<MyGrideUpdate>().RePostion(true);
        StartCoroutine(WaitShake());
    }

    IEnumerator WaitShake()
    {
        yield return new WaitForSeconds(0.02f);
        gameObject.transform.localPosition += new Vector3(0, 5);
        yield return new WaitForSeconds(0.02f);
        gameObject.transform.localPosition -= new Vector3(0, 5);
    }

    /// <summary>
    /// Each SetAsFirstSibling moves its image to the front, leaving the order imgs[2], imgs[3],
    /// imgs[4], imgs[0], imgs[1]. The method then sets the three result sprites and lets
    /// MyGrideUpdate reposition them.
    /// </summary>
    public void NowStop(List<int> recordImage)
    {
        this.recordImage = recordImage;
        imgs[1].transform.SetAsFirstSibling();
        imgs[0].transform.SetAsFirstSibling();
        imgs[4].transform.SetAsFirstSibling();
        imgs[3].transform.SetAsFirstSibling();
        imgs[2].transform.SetAsFirstSibling();
        SetImage(0, recordImage[2]);
        SetImage(4, recordImage[1]);
        SetImage(3, recordImage[0]);
        transform.GetComponent<MyGrideUpdate>().RePostion(true);
    }
}
