/*
 * Animates one vertical slot reel of UI images that scrolls at a fixed speed and then slows to a
 * stop on a chosen result image. Awake collects the child images, reads the row spacing from
 * MyGrideUpdate and shows random sprites. Init stores the owning SHZXMLAllRoll and restores child
 * order, and OnStart shuffles the sprites and starts the roll. The owner must then call
 * UpdateByBase on every step: slowing starts once Get is true and the cached child sits exactly at
 * y 0. When speed reaches zero the reel snaps into place, calls OnChange and then OnFinish on the
 * owner, and shakes briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SHZXMLRollItem : MonoBehaviour
{
    bool roll = false; //  滚动标志

    float startSpeed = 32f;

    public List<Image> imgs = new List<Image>();  //  子图片数组

    float nowSpeed = 32f;   //  当前速度
    /// <summary>
    /// Number of rows used in the wrap threshold in UpdateByBase; with 3 the threshold is (2 + 0.2)
    /// * disy / 2 = 1.1 times disy.
    /// </summary>
    int count = 3;

    float disy;    //  子图片偏移量
    Transform t;
    float r;    //  单个图片的大小
    /// <summary>
    /// Cached once as the third child, so this keeps pointing at the same image even after wrapping
    /// changes the sibling order.
    /// </summary>
    Transform child0;

    SHZXMLAllRoll baseui;

    /// <summary>
    /// Set from outside to allow the slowdown; Roll clears it, so it has to be set again for each
    /// spin.
    /// </summary>
    [HideInInspector]
    public bool Get = false;

    /// <summary>
    /// Speed lost per step once slowing starts: 32 / 20 / 0.99 is about 1.616, so speed drops from
    /// 32 to 1.29 after 19 steps and below zero on the 20th.
    /// </summary>
    float onceReduce = 0f;

    bool canReduce = false;   //   减速结束的标志

    int recordImage;
    bool shake = false;

    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            imgs.Add(transform.GetChild(i).GetComponent<Image>());
        }
        r = imgs[0].GetComponent<RectTransform>().sizeDelta.y;
        disy = GetComponent<MY.MyGrideUpdate>().disY;

        // Needs at least three children.
        child0 = transform.GetChild(2);

        onceReduce = startSpeed / 20f / 0.99f;

        RanShow();
    }

    //  随机显示
    void RanShow()
    {
        // Draws three ids from 4 to 9, because the int overload of Random.Range excludes its upper
        // bound; the loop below applies only the first two, to imgs[0] and imgs[1].
        List<int> imgs = new List<int>();
        for(int i=0;i<3;i++)
        {
            imgs.Add(Random.Range(4, 10));
        }

        for (int i = 0; i < 2; i++)
        {
            SetImage(i, imgs[i]);
        }
    }

    public void Init(SHZXMLAllRoll baseui)
    {
        this.baseui = baseui;
        Get = false;
        roll = false;
        RePosition();
    }

    /// <summary>
    /// Each image moved to the front in reversed order puts the siblings back in imgs order: for
    /// [A, B, C] it moves C, then B, then A to the front, giving A, B, C.
    /// </summary>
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
    /// Gives each child a different id, drawn without repeats from 4 to 9, and loads that id's "m"
    /// sprite.
    /// </summary>
    void SetImageM()
    {
        List<int> newImgs = new List<int>();
        List<int> imgOrigins = new List<int>();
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
            Sprite ims = Resources.Load<Sprite>("shz/card/" + newImgs[i].ToString() + "m");
            if (ims != null)
                imgs[i].sprite = ims;
            else
                Debug.LogError("shz/card/" + i.ToString() + "m");
        }
    }

    public void SetGray()
    {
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
    /// <summary>
    /// The slowdown check reads child0 before this step's move, and canReduce stays set until Roll
    /// clears it.
    /// </summary>
    public void UpdateByBase()
    {
        if (roll)
        {
            if (Get && child0.transform.localPosition.y == 0)
            {
                canReduce = true;
            }

            foreach (Image each in imgs)
            {
                each.transform.localPosition -= new Vector3(0, nowSpeed);
            }

            // When the last sibling passes the threshold, it is placed at an offset of -disy from
            // the first sibling and made the first sibling, so the images cycle as a loop.
            t = transform.GetChild(imgs.Count - 1).transform;
            if (t.localPosition.y < (count - 1 + .2f) * disy / 2)
            {
                t.transform.localPosition = transform.GetChild(0).transform.localPosition + new Vector3(0, -disy);
                t.SetAsFirstSibling();
                // During the slowdown, imgs[0] takes the result sprite from SetRecordImage each
                // time it wraps.
                if (canReduce && t.GetComponent<Image>() == imgs[0])
                {
                    SetImage(0, recordImage);
                }
            }

            if (canReduce)
            {
                nowSpeed -= onceReduce;
            }

            // Trigger runs before OnFinish, so the owner gets OnChange first.
            if (nowSpeed <= 0)
            {
                roll = false;
                Trigger();
                baseui.OnFinish();
            }

        }
    }


    public void SetRecordImage(int rimgs)
    {
        recordImage = rimgs;
    }

    void SetImage(int index, int imgNum, string type = "l")
    {
        Sprite image = Resources.Load<Sprite>("shz/card/" + imgNum + type);
        if (image == null)
            print("path  :  " + "shz/card/" + imgNum + type);
        imgs[index].sprite = image;
    }

    void Trigger()
    {
        GetComponent<MY.MyGrideUpdate>().RePostion(true);
        baseui.OnChange();
        StartCoroutine(WaitShake());
    }

    /// <summary>
    /// Bumps the reel up 5 units for 0.02 seconds and then back down, as a landing shake.
    /// </summary>
    IEnumerator WaitShake()
    {
        yield return new WaitForSeconds(0.02f);
        gameObject.transform.localPosition += new Vector3(0, 5);
        yield return new WaitForSeconds(0.02f);
        gameObject.transform.localPosition -= new Vector3(0, 5);
    }
}
