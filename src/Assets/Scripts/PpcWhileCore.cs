/*
 * Runs a spinning-light wheel over the border cells of an x-by-y grid of child Images. Init
 * collects the border cells clockwise into objs and decorates them. SRoll maps a result number to
 * a target cell and arms the spin. Update then calls Roll every frame: Roll steps the marker t one
 * cell at a time and, once Get is set, slows it so it stops on the target before calling
 * PpcGameController.UI.FinishRoll. ReStart parks the marker on the first cell and blinks it until
 * the next spin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class PpcWhileCore : MonoBehaviour
{
    public List<Image> objs = new List<Image>();
    public Transform t;
    public List<Sprite> sprites = new List<Sprite>();
    public int lastCount = 10;
    /// <summary>
    /// Column count; the ring built in Init holds 2x+2y-4 cells, 26 with these defaults.
    /// </summary>
    public int x = 7;  //列
    public int y = 8;  //行
    /// <summary>
    /// Seconds added to the added step delay on each decelerating step, so the delay grows by 1, 2,
    /// 3… times this value.
    /// </summary>
    public float reduceSpeed = 0.001f;
    public float addSpeed = 0.01f;
    /// <summary>
    /// Delays are seconds between steps, so a larger value is slower; maxSpeed is the cruising
    /// delay and lastSpeed the delay at which spinning stops.
    /// </summary>
    public float startSpeed = 0.05f;
    public float maxSpeed = 0.1f;

    public Sprite sprite金色;
    public Sprite sprite灰色;

    public Sprite lastRecord;
    Image curImg;
    float lastSpeed;
    bool up;
    bool isAdd = false;
    public bool Get = false;
    float nowSpeed;
    float nowTime;
    public bool roll;
    float delayTime;
    //自定义的索引
    int nowIndex;
    //停止下落的位置
    int getIndex = 15;
    //是否衰减
    bool reduce = false;
    float addSp;
    public bool shan;
    public int index;
    public void Awake()
    {
        Init();
    }

    /// <summary>
    /// Expects at least x*y children laid out row by row, each with an Image and a child Image for
    /// the car picture.
    /// </summary>
    private void Init()
    {
        if (sprites.Count == 0)
        {
            var names = new List<string> { "法拉利大", "法拉利小", "宝马大", "宝马小",  "奥迪大", "奥迪小","大众大","大众小"};
            for (int i = 0; i < names.Count; i++)
            {
                sprites.Add(Resources.Load<Sprite>("车子/" + names[i]));
            }
        }
        var count = transform.childCount;
        // Adds the top row left to right, then the right column down, the bottom row right to left
        // and the left column up, so objs runs clockwise without repeating a corner.
        for (int i = 0; i < x; i++)
        {
            objs.Add(transform.GetChild(i).GetComponent<Image>());
        }
        for (int i = 1; i < y; i++)
        {
            int index = i * x + x - 1;
            objs.Add(transform.GetChild(index).GetComponent<Image>());
        }
        for (int i = x - 1; i > 1; i--)
        {
            int index = x * (y - 1) + i - 1;
            objs.Add(transform.GetChild(index).GetComponent<Image>());
        }
        for (int i = y - 1; i > 0; i--)
        {
            int index = i * x;
            objs.Add(transform.GetChild(index).GetComponent<Image>());
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        int imgIndex = 0;
        // Car sprites cycle every sprites.Count cells (8 when loaded here), so cells 8 apart show
        // the same car.
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].gameObject.SetActive(true);
            Image img = objs[i].transform.GetChild(0).GetComponent<Image>();
            img.sprite = sprites[imgIndex];
            img.SetNativeSize();
            imgIndex++;
            if (imgIndex >= sprites.Count)
            {
                imgIndex = 0;
            }
            // Even and odd ring positions alternate between the gold and grey backgrounds.
            if (i % 2 == 0)
            {
                objs[i].sprite = sprite金色;
            }
            else
            {
                objs[i].sprite = sprite灰色;
            }
        }
    }
    /// <summary>
    /// Maps result 1–8 to ring offsets 0,2,4,6,1,3,5,7; any other value gives -1.
    /// </summary>
    int ChangeIndex(int index)
    {
        var curIndex = -1;
        if (index == 1)
        {
            curIndex = 0;
        }
        if (index == 2)
        {
            curIndex = 2;
        }
        if (index == 3)
        {
            curIndex = 4;
        }
        if (index == 4)
        {
            curIndex = 6;
        }
        if (index == 5)
        {
            curIndex = 1;
        }
        if (index == 6)
        {
            curIndex = 3;
        }
        if (index == 7)
        {
            curIndex = 5;
        }
        if (index == 8)
        {
            curIndex = 7;
        }
        return curIndex;
    }

    public void SRoll(int index)
    {
        //0 2 4 6 1 3 5 7
        Get = false;
        delayTime = Time.time;
        index = ChangeIndex(index);
        // Picks which lap the target lands on while keeping it inside the ring; e.g. result 1
        // gives offset 0, Range(0, 25/8+1) draws j from 0–3, and j=2 makes the target 16.
        var j = UnityEngine.Random.Range(0, (objs.Count - 1 - index) / 8 + 1); //最多4轮
        index += j * 8;
        if (lastRecord != null)
        {
            // Restores the cell where the marker last stopped before the position is reset to 0.
            objs[nowIndex].GetComponent<Image>().sprite = lastRecord;
        }

        nowIndex = 0; //每次开始要清0；
        isAdd = true;
        roll = true;
        nowSpeed = startSpeed;
        addSp = 0;
        getIndex = index;
        reduce = false;
        //往上走的时间
        float allUpTime = 0;
        float up = 0;
        // lastSpeed becomes maxSpeed plus reduceSpeed×(1+2+…+lastCount), the same series Roll adds
        // while decelerating; defaults give 0.1 + 0.001×55 = 0.155.
        lastSpeed = maxSpeed;
        for (int i = 0; i < lastCount; i++)
        {
            up += reduceSpeed;
            lastSpeed += up;
            allUpTime += lastSpeed;
        }
    }
    void Update()
    {
        if (roll)
        {
            Roll();
            // Deceleration cannot begin until 3.5 s after SRoll, so the marker always spins for at
            // least that long.
            if (Time.time - delayTime > 3.5f)
            {
                Get = true;
            }
        }
    }
    /// <summary>
    /// Halts the spin without calling FinishRoll.
    /// </summary>
    public void StopRoll()
    {
        roll = false;
        Get = false;
        var img = objs[nowIndex].GetComponent<Image>();
        if (lastRecord != null)
        {
            img.sprite = lastRecord;
        }
    }

    void Roll()
    {
        // Clearing shan ends the ShowShan blink loop, and the marker is forced visible while
        // rolling.
        shan = false;
        t.gameObject.SetActive(true);
        if (Time.time - nowTime >= nowSpeed)
        {
            // Acceleration lowers the delay by addSpeed per step until it reaches maxSpeed, then
            // pins it there and stops accelerating.
            if (isAdd && nowSpeed > maxSpeed)
            {
                nowSpeed -= addSpeed;
            }
            else
            {
                if (isAdd)
                {
                    nowSpeed = maxSpeed;
                }
                isAdd = false;
            }
            SoundManager.PlaySound("ppc/DISPATCH_CARD", 5f);
            nowTime = Time.time;
            Image img = objs[nowIndex].GetComponent<Image>();
            if (lastRecord != null)
            {
                img.sprite = lastRecord;
            }
            nowIndex++;
            if (nowIndex == objs.Count)
            {
                nowIndex = 0;
            }
            Image newImg = objs[nowIndex].GetComponent<Image>();

            t.transform.position = newImg.transform.position;
            // The emblem number cycles 1–8 with the cell position, matching the eight-cell car
            // pattern.
            index = nowIndex % 8 + 1;
            t.Find("chebiao").GetComponent<Image>().sprite = Resources.Load<Sprite>("ppc/车标/" + index);
            if (nowIndex >= objs.Count)
            {
                nowIndex = 0;
            }
            // Deceleration starts lastCount cells before the target; e.g. target 16 with lastCount
            // 10 starts it on cell 7.
            if (Get && nowIndex == (GetIndex(getIndex) + 1) % objs.Count)
            {
                reduce = true;
            }

            if (reduce)
            {
                addSp += reduceSpeed;
                nowSpeed += addSp;
            }
            // Stopping depends only on the delay reaching lastSpeed, which the growth series from
            // SRoll times to land near getIndex.
            if (nowSpeed >= lastSpeed)
            {
                roll = false;
                Get = false;
                PpcGameController.UI.FinishRoll();
            }
        }
    }

    /// <summary>
    /// Blinking starts only if it is not already running, so repeated calls do not start extra
    /// coroutines.
    /// </summary>
    public void ReStart()
    {
        t.transform.position = transform.GetChild(0).position;
        index = 1;
        t.Find("chebiao").GetComponent<Image>().sprite = Resources.Load<Sprite>("ppc/车标/" + index);
        if (shan)
        {
            return;
        }
        shan = true;
        StartCoroutine(ShowShan());
    }

    IEnumerator ShowShan()
    {
        while (shan)
        {
            yield return new WaitForSeconds(0.5f);
            t.gameObject.SetActive(!t.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Returns the cell lastCount steps before the target, wrapping; e.g. with 26 cells and
    /// lastCount 10, target 3 gives 26-10+3 = 19. It also clamps the lastCount field to the ring
    /// size.
    /// </summary>
    private int GetIndex(int getIndex)
    {
        if (lastCount > objs.Count)
        {
            lastCount = objs.Count;
        }
        if (getIndex >= lastCount)
        {
            return getIndex - lastCount;
        }
        else
        {
            return objs.Count - lastCount + getIndex;
        }
    }
}
