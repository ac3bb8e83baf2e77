/*
 * Runs a light around the border cells of an h by v grid of child Images and brings it to rest on
 * a chosen cell. Awake builds objs, the border in clockwise order, and labels each cell with a
 * symbol. SHZXMLGameUI calls SRoll with a symbol; RanIndex turns it into a target position, and
 * SRoll precomputes the stopping interval lastSpeed. While roll is set, Update calls Roll, which
 * moves the lit cell one step per interval. After 1.5 s the interval grows as the light nears the
 * target, and once it reaches lastSpeed the spin stops and baseui.OnFinish is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SHZXmlWhile : MonoBehaviour
{
    /// <summary>
    /// Number of slowdown steps before the stop; GetIndex caps it at the border cell count.
    /// </summary>
    public int lastCount = 10;
    public int h = 7;           //行数
    public int v = 7;           //竖数

    public Sprite lastRecord;
    [HideInInspector]
    public List<Image> objs = new List<Image>();   //存储用户界面
    public List<Sprite> spritesL = new List<Sprite>();  // 亮色图片
    public List<Sprite> spritesG = new List<Sprite>();  //灰色图片

    Image curImg;
    float lastSpeed = 0.05f;

    public float reduceSpeed = 0.001f;
    public float addSpeed = 0.01f;
    public float startSpeed = 0.05f;
    public float maxSpeed = 0.10f;

    /// <summary>
    /// Target as a position in objs, set by SRoll.
    /// </summary>
    int getIndex = 15;
    bool up;
    bool Get = false;
    bool roll = false;
    bool reduce = false;
    SHZXMLGameUI baseui;

    bool isAdd = false;
    /// <summary>
    /// Seconds between highlight steps; larger is slower.
    /// </summary>
    float nowSpeed;
    float nowTime = 0;
    void Init()
    {
        objs.Clear();
        spritesL.Clear();
        spritesG.Clear();

        if (spritesL.Count == 0)
        {
            for (int i = 0; i < 7; i++)
            {
                spritesL.Add(Resources.Load<Sprite>("shz/xml/" + i + "l"));
            }
            for (int i = 0; i < 7; i++)
            {
                spritesG.Add(Resources.Load<Sprite>("shz/xml/" + i + "g"));
            }
        }


        // Collects the border clockwise from child 0. For h = v = 7 that is 0–6 across the top,
        // 13, 20, 27, 34, 41 down the right, 48–43 back along the bottom, then 42, 35 … 7 up the
        // left: 24 cells with no corner repeated.
        for (int i = 0; i < v; i++)
            objs.Add(transform.GetChild(i).GetComponent<Image>());

        for (int i = 1; i < h - 1; i++)
        {
            int position = i * v + (v - 1);
            objs.Add(transform.GetChild(position).GetComponent<Image>());
        }

        for (int i = v - 1; i > 0; i--)
        {
            int position = v * (h - 1) + i;
            objs.Add(transform.GetChild(position).GetComponent<Image>());
        }

        for (int i = h - 1; i > 0; i--)
        {
            int position = i * v;
            objs.Add(transform.GetChild(position).GetComponent<Image>());
        }

        // Every child is hidden, then only the border cells are shown again below.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        int index = 1;
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].gameObject.SetActive(true);
            // Every sixth border cell (0, 6, 12, 18 of 24) is symbol 0, and the rest cycle through
            // 1–6, so cell 7 is 6 and cell 8 restarts at 1. The GameObject name keeps the symbol
            // and is later used to load its lit or grey sprite.
            if (i % 6 == 0)
            {
                objs[i].sprite = spritesG[0];
                objs[i].gameObject.name = "0";
            }
            else
            {
                objs[i].sprite = spritesG[index];
                objs[i].gameObject.name = index.ToString();
                index++;
                if (index > spritesG.Count - 1)
                    index = 1;
            }
        }
    }

    // Use this for initialization
    void Awake()
    {
        Init();
    }

    void OnEnable()
    {

    }

    //  随机中奖格子
    int RanIndex(int index)
    {
        // Maps a symbol 0–6 to a border position carrying it under Init's labelling of a 7 by 7
        // grid, e.g. symbol 1 sits at 1, 8, 15 and 22; the first listed position is returned. Any
        // other symbol leaves the list empty, and indexing it throws.
        List<int> exRanIndex = new List<int>();

        switch (index)
        {
            case 0:
                List<int> zeros = new List<int>();
                zeros.Add(0);
                zeros.Add(6);
                zeros.Add(12);
                zeros.Add(18);
                exRanIndex = zeros;
                break;
            case 1:
                List<int> ones = new List<int>();
                ones.Add(1);
                ones.Add(8);
                ones.Add(15);
                ones.Add(22);
                exRanIndex = ones;
                break;
            case 2:
                List<int> twos = new List<int>();
                twos.Add(2);
                twos.Add(9);
                twos.Add(16);
                twos.Add(23);
                exRanIndex = twos;
                break;
            case 3:
                List<int> threes = new List<int>();
                threes.Add(3);
                threes.Add(10);
                threes.Add(17);
                exRanIndex = threes;
                break;
            case 4:
                List<int> fours = new List<int>();
                fours.Add(4);
                fours.Add(11);
                fours.Add(19);
                exRanIndex = fours;
                break;
            case 5:
                List<int> fives = new List<int>();
                fives.Add(5);
                fives.Add(13);
                fives.Add(20);
                exRanIndex = fives;
                break;
            case 6:
                List<int> sixs = new List<int>();
                sixs.Add(7);
                sixs.Add(14);
                sixs.Add(21);
                exRanIndex = sixs;
                break;
        }
        int ran = Random.Range(0, exRanIndex.Count);
        return exRanIndex[0];
    }


    /// <summary>
    /// Position in objs of the currently lit cell.
    /// </summary>
    int nowIndex;
    float delayTime;
    /// <summary>
    /// Starts a spin toward a symbol. Every cell returns to grey at scale 1, undoing the lit,
    /// enlarged cell the last stop left. The light then restarts at position 0 with the interval at
    /// startSpeed.
    /// </summary>
    public void SRoll(int index, SHZXMLGameUI baseui)
    {
        this.baseui = baseui;
        foreach (Image each in objs)
        {
            each.transform.localScale = Vector3.one;
            each.sprite = Resources.Load<Sprite>("shz/xml/" + each.gameObject.name + "g");
        }

        Get = false;
        delayTime = Time.time;
        index = RanIndex(index);
        print(index);
        if (lastRecord != null)
        {
            objs[nowIndex].GetComponent<Image>().sprite = lastRecord;
        }

        nowIndex = 0;
        isAdd = true;
        roll = true;
        nowSpeed = startSpeed;
        addSp = 0;
        getIndex = index;
        reduce = false;
        // Adds up the same growing increments Roll adds while slowing: with maxSpeed 0.10,
        // reduceSpeed 0.001 and lastCount 10, the increments 0.001…0.010 sum to 0.055, so
        // lastSpeed is 0.155. allNeed is only printed.
        float allNeed = 0;
        float dis = 0;
        lastSpeed = maxSpeed;
        for (int i = 0; i < lastCount; i++)
        {
            dis += reduceSpeed;
            lastSpeed += dis;
            allNeed += lastSpeed;
        }

        print("lastSpeed " + lastSpeed + "  allNeed " + allNeed);
    }
    void Update()
    {
        if (roll)
        {
            Roll();
            // Slowdown can only be armed once 1.5 s have passed since SRoll.
            if (Time.time - delayTime > 1.5f)
            {
                Get = true;
            }
        }
    }

    /// <summary>
    /// Halts the spin without calling baseui.OnFinish.
    /// </summary>
    public void StopRoll()
    {
        roll = false;
        Get = false;
        Image old = objs[nowIndex].GetComponent<Image>();

        if (lastRecord != null)
        {
            old.sprite = lastRecord;
        }
    }

    float addSp;

    void Roll()
    {
        // Timed by Time.time, so at most one step happens per frame and each waits at least
        // nowSpeed seconds.
        if (Time.time - nowTime >= nowSpeed)
        {
            // If startSpeed is above maxSpeed the interval shrinks by addSpeed each step until it
            // reaches maxSpeed. With the defaults (0.05 below 0.10) the first step jumps straight
            // to 0.10. The ramp ends exactly at maxSpeed, where the lastSpeed series in SRoll
            // starts.
            if (isAdd && nowSpeed > maxSpeed)
                nowSpeed -= addSpeed;
            else
            {
                if (isAdd)
                    nowSpeed = maxSpeed;
                isAdd = false;
            }
            SoundManager.PlaySound("runSound", 5);
            nowTime = Time.time;
            Image old = objs[nowIndex].GetComponent<Image>();

            if (lastRecord != null)
            {
                old.sprite = lastRecord;
            }

            nowIndex++;
            if (nowIndex == objs.Count)
            {
                nowIndex = 0;
            }

            Image now = objs[nowIndex].GetComponent<Image>();

            old.transform.localScale = Vector3.one;
            old.sprite = Resources.Load<Sprite>("shz/xml/" + old.gameObject.name + "g");
            now.sprite = Resources.Load<Sprite>("shz/xml/" + now.gameObject.name + "l");
            now.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            if (nowIndex >= objs.Count)
            {
                nowIndex = 0;
            }

            // Slowdown begins one cell after GetIndex, lastCount − 1 cells before the target, and
            // each later step adds one more increment, so the last one lands on getIndex. With
            // target 15 and lastCount 10, GetIndex gives 5, slowdown begins at 6 and the tenth
            // increment comes on 15.
            if (Get && nowIndex == GetIndex(getIndex) + 1)
            {
                reduce = true;
                print("startReduce  " + transform.GetChild(nowIndex).gameObject.name);
            }

            if (reduce)
            {
                addSp += reduceSpeed;
                nowSpeed += addSp;
            }

            // Fires once per spin because roll is cleared before OnFinish schedules the next spin.
            if (nowSpeed >= lastSpeed)
            {
                roll = false;
                Get = false;
                baseui.OnFinish();
            }
        }
    }

    /// <summary>
    /// Returns the position lastCount cells before getIndex, wrapping round the ring: with 24 cells
    /// and lastCount 10, target 15 gives 5 and target 3 gives 17.
    /// </summary>
    int GetIndex(int getIndex)
    {
        if (lastCount > objs.Count)
            lastCount = objs.Count;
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
