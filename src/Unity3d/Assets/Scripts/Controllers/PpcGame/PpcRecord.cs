/*
 * Shows a history of up to 30 integer results as sprites in the child Image slots of imgsT, with
 * the newest result shown first. Call Init before any redraw, because it collects the Image
 * components. SetRecord and AddRecord change the list and redraw it. OnClickLeft and OnClickRight
 * page back through older entries by removing the nowIndex newest items from a copy. Each redraw
 * reverses both lists so the newest record lands on the last child, then has MyGrideUpdate
 * reposition the grid.
 */
using System.Collections.Generic;
using MY;
using UnityEngine;
using UnityEngine.UI;

public class PpcRecord : MonoBehaviour
{
	private List<Sprite> sprites = new List<Sprite>();

	public Sprite s法拉利大;

	public Sprite s法拉利小;

	public Sprite s宝马大;

	public Sprite s宝马小;

	public Sprite s奥迪大;

	public Sprite s奥迪小;

	public Sprite s大众大;

	public Sprite s大众小;

	public Transform imgsT;

	public List<int> records = new List<int>();

	private List<Image> imgs = new List<Image>();

	private int nowIndex = 0;

    private Sprite GetSpriteByIndex(int x)
    {
        // The list is filled on the first call: indices 0–3 hold the four "大" fields and 4–7 the
        // matching "小" fields, in the same brand order. Any x outside 0–7 throws.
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

	public void Init()
	{
		// Images are collected only once; later calls just hide them.
		if (imgs.Count == 0)
		{
			for (int i = 0; i < imgsT.childCount; i++)
			{
				imgs.Add(imgsT.GetChild(i).GetComponent<Image>());
			}
		}
		foreach (Image img in imgs)
		{
			img.gameObject.SetActive(value: false);
		}
	}

	public void SetRecord(List<int> records)
	{
        this.records = records;
        ShowRecord(records);
    }

	public void AddRecord(int index)
	{
		// Dropping the oldest entry caps the history at 30.
		if (records.Count >= 30)
		{
			records.RemoveAt(0);
		}
        records.Add(index);
        ShowRecord(records);
    }

    public void OnClickLeft()
    {
        // Pages back only while records remain beyond the slots. With 12 records and 8 slots,
        // nowIndex stops at 4, leaving records 0–7 shown.
        if (records.Count - nowIndex > imgsT.childCount)
        {
            nowIndex++;
        }
        List<int> temp = new List<int>();
        CopyTo(records, temp);
        for (int i = 0; i < nowIndex; i++)
        {
            temp.RemoveAt(temp.Count - 1);
        }
        ShowRecord(temp);
    }

    public void OnClickRight()
    {
        if (nowIndex > 0)
        {
            nowIndex--;
        }
        List<int> temp = new List<int>();
        CopyTo(records, temp);
        for (int i = 0; i < nowIndex; i++)
        {
            temp.RemoveAt(temp.Count- 1);
        }
        ShowRecord(temp);
    }

    public void CopyTo(List<int> from ,List<int> to)
    {
        to.Clear();
        foreach (var item in from)
        {
            to.Add(item);
        }
    }

    private void ShowRecord(List<int> records)
    {
        List<int> nlist = Dao(records);
        var nImgs = Dao(imgs);
        // Slots beyond the record count are hidden.
        for (int i = 0; i < imgs.Count; i++)
        {
            if (i < nlist.Count)
            {
                nImgs[i].sprite = GetSpriteByIndex(nlist[i]);
                nImgs[i].gameObject.SetActive(value: true);
            }
            else
            {
                nImgs[i].gameObject.SetActive(value: false);
            }
        }

        imgsT.GetComponent<MyGrideUpdate>().RePostion(true);
    }

    List<T> Dao<T>(List<T> list)
    {
        // Returns a reversed copy and leaves the input list unchanged.
        List<T> olist = new List<T>();
        for (int i = list.Count - 1; i >= 0; i--)
        {
            olist.Add(list[i]);
        }
        return olist;
    }
}
