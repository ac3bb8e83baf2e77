/*
 * Shows a history of at most 30 integer records as sprites on the Image children of imgsT. Init
 * collects and hides those images and must run before anything is drawn. SetRecord replaces the
 * history and AddRecord appends to it, and both redraw it. The left and right handlers change
 * nowIndex, which trims that many of the newest entries from a copy so older records scroll into
 * view.
 */
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class GzchRecord : MonoBehaviour
{
    

    public List<int> records = new List<int>();

    public Sprite s法拉利大;
    public Sprite s法拉利小;
    public Sprite s宝马大;
    public Sprite s宝马小;
    public Sprite s奥迪大;
    public Sprite s奥迪小;
    public Sprite s大众大;
    public Sprite s大众小;

    List<Sprite> sprites = new List<Sprite>();
    /// <summary>
    /// The list is filled once, on the first call: the four 大 sprites take indexes 0–3 and the four
    /// 小 sprites take 4–7, so any x outside 0–7 throws.
    /// </summary>
    private Sprite GetSpriteByIndex(int x)
    {
        if (sprites.Count==0)
        {
            sprites.Add(s法拉利大);
            sprites.Add(s宝马大);
            sprites.Add(s奥迪大);
            sprites.Add(s大众大);
            sprites.Add(s法拉利小);
            sprites.Add(s宝马小);
            sprites.Add(s奥迪小);
            sprites.Add(s大众小);
        }

        return sprites[x];

    }

    public Transform imgsT;
    List<Image> imgs = new List<Image>();

    public void Init()
    {
        // The images are gathered only once, so later calls only hide them again.
        if (imgs.Count == 0)
        {
            for (int i = 0; i < imgsT.childCount; i++)
            {
                imgs.Add(imgsT.GetChild(i).GetComponent<Image>());
            }
        }

        foreach (Image img in imgs)
        {
            img.gameObject.SetActive(false);
        }


    }

    public void SetRecord(List<int> records)
    {
        // The caller's list is kept as it is, not copied, so AddRecord changes that same list.
        this.records = records;

        ShowRecord(records);
    }
    public void AddRecord(int index)
    {
        // The oldest entry is dropped first, which keeps the history at 30 entries.
        if (records.Count>= 30)
        {
            records.RemoveAt(0);
        }
        records.Add(index);

        ShowRecord(records);
    }


    /// <summary>
    /// This counts how many of the newest records are hidden, and 0 shows the latest.
    /// </summary>
    int nowIndex = 0;
    public void OnClickLeft()
    {
        // The view steps back only while more records remain than slots, so 12 records and 10
        // slots allow nowIndex to reach 2.
        if (records.Count - nowIndex > imgsT.childCount)
        {
            nowIndex++;
        }

        List<int> list = new List<int>();
        CopyTo(records, list);

        for (int i = 0; i < nowIndex; i++)
        {
            list.RemoveAt(list.Count-1);
        }

        ShowRecord(list);

    }

    public void OnClickRight()
    {
        if(nowIndex > 0)
        {
            nowIndex--;
        }

        List<int> list = new List<int>();
        CopyTo(records, list);

        for (int i = 0; i < nowIndex; i++)
        {
            list.RemoveAt(list.Count - 1);
        }

        ShowRecord(list);
    }

    public void CopyTo(List<int> from,List<int> to)
    {
        to.Clear();
        foreach (int x in from)
        {
            to.Add(x);
        }
    }


    private void ShowRecord(List<int> records)
    {
        // Both lists are reversed, so the newest record goes on the last child of imgsT and
        // entries beyond the number of images are skipped.
        List<int> list = Dao(records);
        List<Image> imglist = Dao(imgs);

       

        for (int i = 0; i < imgs.Count; i++)
        {
            if (i < list.Count)
            {
                imglist[i].sprite = GetSpriteByIndex(list[i]);
                imglist[i].gameObject.SetActive(true);
            }
            else
            {
                imglist[i].gameObject.SetActive(false);
            }
        }
        imgsT.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    private List<T> Dao<T>(List<T> list)
    {
        List<T> poslist = new List<T>();
        for (int i = list.Count - 1; i >= 0; i--)
        {
            
            poslist.Add(list[i]);
        }

        return poslist;
    }
}
