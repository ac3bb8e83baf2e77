/*
 * Runs a wheel that lights one child image at a time and stops on a cell chosen from a result
 * index. SRoll maps the result to a cell and resets the state. Update then moves the light
 * whenever nowSpeed seconds pass, at a steady interval for 6 seconds, then slows it to rest on the
 * target. At the stop it shows the marker there and calls baseui.OnFinish. Init must be called
 * first to set baseui and hide the cells.
 */
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

public class JianghuWhile : MonoBehaviour
{
    /// <summary>
    /// Number of slowing steps before the stop; GetIndex caps it at the cell count.
    /// </summary>
    public int lastCount = 10;
    public int h=7;
    public int v=7;
    [HideInInspector]
    public List<Image> objs=new List<Image >();
    public float reduceSpeed=0.001f;
    public float addSpeed = 0.01f;
    public float startSpeed = 0.05f;
    public float maxSpeed = 0.1f;
    int getIndex = 15;
    public GameObject show;
    JHGameUI baseui;
    Image curImg;
    float lastSpeed;
    bool up;
    bool Get;
    bool roll;
    bool isAdd;
    /// <summary>
    /// Seconds between steps, so a smaller value spins faster.
    /// </summary>
    float nowSpeed=0;
    float nowTime=0;

    float delayTime = 0;
    int nowIndex;
    bool reduce = false ;
    float addSp = 0;
    public void Init(JHGameUI baseui)
    {
        this.baseui = baseui;
        show.SetActive(false);
        foreach (Image item in objs)
        {
            Transform trans = item.transform;
            trans.transform.localScale = Vector3.one;
            trans.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        //转盘外圈：子物体依次就是各格（停下时 show 移到 GetChild(nowIndex)）
        for (int i = 0; i < transform.childCount; i++)
        {
            objs.Add(transform.GetChild(i).GetComponent<Image>());
        }
    }

    void OnEnable()
    {
        
    }

    /// <summary>
    /// Maps a result index 0–17 to a wheel cell and returns the first cell listed for it. An index
    /// outside 0–17 leaves the list empty, so indexs[0] throws.
    /// </summary>
    int RanIndex(int index)
    {
        List<int > indexs = new List<int>();
        switch (index)
        {
            case 0:
                indexs=new List<int > { 0, 12, 19 };
                break;
            case 1:
                indexs = new List<int> { 21 };
                break;
            case 2:
                indexs = new List<int> { 6, 18 };
                break;
            case 3:
                indexs = new List<int> { 1, 9 };
                break;
            case 4:
                indexs = new List<int> { 8, 15 };
                break;
            case 5:
                indexs = new List<int> { 20 };
                break;
            case 6:
                indexs = new List<int> { 5 };
                break;
            case 7:
                indexs = new List<int> { 13 };
                break;
            case 8:
                indexs = new List<int> { 3 };
                break;
            case 9:
                indexs = new List<int> { 16 };
                break;
            case 10:
                indexs = new List<int> { 7 };
                break;
            case 11:
                indexs = new List<int> { 4 };
                break;
            case 12:
                indexs = new List<int> { 11 };
                break;
            case 13:
                indexs = new List<int> { 14 };
                break;
            case 14:
                indexs = new List<int> { 23 };
                break;
            case 15:
                indexs = new List<int> { 2,10 };
                break;
            case 16:
                indexs = new List<int> { 17 };
                break;
            case 17:
                indexs = new List<int> { 22 };
                break;

        }
        int value = Random.Range(0, indexs.Count);
        return indexs[0];
    }

    public void SRoll(int index)
    {
        foreach (Image item in objs)
        {
            Transform trans = item.transform;
            trans.transform.localScale = Vector3.one;
            item.gameObject.SetActive(false);
        }
        Get = false;
        delayTime = Time.time;
        index = RanIndex(index);
        nowIndex = 0;
        isAdd = true;
        roll = true;
        nowSpeed = startSpeed;
        addSp = 0;
        getIndex= index;
        // Besides logging, this GetIndex call caps lastCount at objs.Count before the loop below
        // uses it.
        Debug.Log(index + "   "+(GetIndex(getIndex)+1)%objs.Count);
        reduce = false ;
        float count = 0;
        float lastCo = 0;
        lastSpeed = maxSpeed;
        // lastSpeed is the interval at which the wheel stops: maxSpeed plus reduceSpeed times
        // 1+2+…+lastCount. With the defaults that is 0.1 + 0.001 × 55 = 0.155.
        for (int i = 0; i < lastCount; i++)
        {
            lastCo += reduceSpeed;
            lastSpeed += lastCo;
            count += lastSpeed;
        }

    }

    void Update()
    {
        if(roll)
        {
            Roll();
            // After 6 seconds of spinning, Roll can start slowing at the next pass over the
            // trigger cell.
            if (Time.time-delayTime>6)
            {
                Get = true;
            }
        }
      
    }

    public void StopRoll()
    {
        roll = false ;
        Get = false;
        objs[nowIndex].GetComponent<Image>();
    }

    void Roll()
    {
        if(Time.time-nowTime>=nowSpeed)
        {
            // Ramp-up: if startSpeed exceeds maxSpeed, the interval shrinks by addSpeed per step
            // and is then clamped to maxSpeed. With the defaults, startSpeed is already below it,
            // so the first step sets maxSpeed.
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
            SoundManager.PlaySound("jh/转动音效",5);

            nowTime= Time.time;

            Image curImg2 = objs[nowIndex].GetComponent<Image>();


            nowIndex ++;
            if (nowIndex == objs.Count)
            {
                nowIndex = 0;
            }
            Image curImg = objs[nowIndex].GetComponent<Image>();
            curImg2.transform.localScale = Vector3.one;
            curImg.gameObject.SetActive(true);
            curImg2.gameObject.SetActive(false);
            if (nowIndex>=objs.Count)
            {
                nowIndex = 0;
            }
            // The trigger cell is one past GetIndex's cell. Example with 24 cells, lastCount 10
            // and target 5: GetIndex gives 19, slowing starts at 20, and the tenth slowing step
            // lands on 20 + 9 = 29, which wraps to 5.
            if (Get&&nowIndex==(GetIndex(getIndex)+1)%objs.Count)
            {
                reduce = true;
            }
            // Adds reduceSpeed, then 2 × reduceSpeed, and so on to the interval. This is the same
            // series SRoll summed into lastSpeed, so after lastCount steps from maxSpeed the
            // interval reaches lastSpeed.
            if (reduce)
            {
                addSp += reduceSpeed;
                nowSpeed += addSp;
            }
            if (nowSpeed>=lastSpeed)
            {
                roll = false ;
                Get = false;
                show.SetActive(true);
                // Children and objs share indexing because Awake built objs from the children in
                // order.
                show.transform.position = transform.GetChild(nowIndex).position;
                baseui.OnFinish();
            }
        }
    }

    /// <summary>
    /// Cell lastCount positions before getIndex, wrapping around the wheel: with 24 cells and
    /// lastCount 10, 15 gives 5 and 5 gives 19.
    /// </summary>
    int GetIndex(int getIndex)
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
