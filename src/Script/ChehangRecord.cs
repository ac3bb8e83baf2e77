/*
 * Keeps a capped history of result indices and draws it as sprites on the Image children of imgsT.
 * Init must run first. AddRecord appends a result and returns to the newest page, and SetRecord
 * replaces the history. The arrow handlers trim a copy from its newest end, and nowIndex counts
 * the hidden newest entries.
 */
using MY;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChehangRecord : MonoBehaviour
{
    public Sprite s法拉利大;
    public Sprite s法拉利小;
    public Sprite s宝马大;
    public Sprite s宝马小;
    public Sprite s奥迪大;
    public Sprite s奥迪小;
    public Sprite s大众大;
    public Sprite s大众小;

    private List<Sprite> sprites = new List<Sprite>();
    public List<int> records = new List<int>();

    /// <summary>
    /// Indices 0–3 give the 大 sprites and 4–7 the 小 ones, in the same brand order.
    /// </summary>
    private Sprite GetSpriteByIndex(int x)
    {
        if (sprites.Count == 0)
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

    

    private List<Image> imgs = new List<Image>();
    public Transform imgsT;

    public void Init()
    {
        if (imgs.Count == 0)
        {
            for (int i = 0; i < imgsT.childCount; i++)
            {

                imgs.Add(imgsT.GetChild(i).GetComponent<Image>());
            }
        }

        foreach (Image item in imgs)
        {
            item.gameObject.SetActive(false);

        }



    }

    private int nowIndex;

    /// <summary>
    /// The single &amp; evaluates both sides, and the call is skipped only when a history exists
    /// and isEnd is true. The caller's list itself is kept, not copied.
    /// </summary>
    public void SetRecord(List<int> records, bool isEnd)
    {
        
        if (this.records.Count !=0 & isEnd == true)
        {
            return;
        }
        Debug.Log("强制刷新");
        this.records = records;
        ShowRecord(records);

        
    }

    public void AddRecord(int index)
    {
        // History is capped at two pages: with 10 images, the 21st result drops the oldest.
        if (records.Count >= imgsT.childCount * 2)
        {
            records.RemoveAt(0);
        }

        records.Add(index);
        nowIndex = 0;
        ShowRecord(records);
    }
    

    public void OnClickLeft()
    {
        // nowIndex becomes Count - childCount, the oldest page: with 20 records and 10 images, the
        // newest 10 are cut. With fewer records than images it goes negative, the loop below does
        // not run, and all records are shown.
        int num = records.Count - nowIndex - imgsT.childCount;
        nowIndex += num;



        List<int> nlist = new List<int>();
        CopyTo(records, nlist);

        for (int i = 0; i < nowIndex; i++)
        {
            nlist.RemoveAt(nlist.Count - 1);
        }
        print(nowIndex + "    ncount  " + nlist.Count);
        ShowRecord(nlist);
    }

    public void OnClickRight()
    {

        // Moves one page toward the newest entries, clamped at 0 where nothing is cut.
        nowIndex -= imgsT.childCount;
        if (nowIndex < 0)
        {
            nowIndex = 0;
        }
        List<int> nlist = new List<int>();
        CopyTo(records, nlist);
        for (int i = 0; i < nowIndex; i++)
        {
            nlist.RemoveAt(nlist.Count - 1);
        }
        print(nowIndex + "    ncount  " + nlist.Count);
        ShowRecord(nlist);
    }


    public void CopyTo(List<int> from, List<int> to)
    {
        to.Clear();
        foreach (int item in from)
        {
            to.Add(item);
        }
    }


    private void ShowRecord(List<int> records)
    {
        // Reversing both lists puts the newest record on the last image child. When records
        // outnumber images, the extra older records are dropped, and unused leading images are
        // hidden.
        List<int> records2 = Dao(records);
        List<Image> imgs2 = Dao(imgs);

        for (int i = 0; i < imgs.Count; i++)
        {
            if (i < records2.Count)
            {
                imgs2[i].sprite = GetSpriteByIndex(records2[i]);
                imgs2[i].gameObject.SetActive(true);
            }
            else
            {
                imgs2[i].gameObject.SetActive(false);
            }
        }

        imgsT.GetComponent<MyGrideUpdate>().RePostion(true);
    }
    private List<T> Dao<T>(List<T> list)
    {
        List<T> nlist = new List<T>();
        for (int i = list.Count - 1; i >= 0; i--)
        {
            nlist.Add(list[i]);
        }
        return nlist;
    }
}
