/*
 * Runs a lamp-chase wheel around the border of a grid of child Images. Init collects the outer
 * ring clockwise and fills it with cycling sprites, SRoll arms a spin towards a target cell, and
 * Update steps a marker (pos) around the ring at intervals held in nowSpeed. After 3.5 seconds Get
 * is set, and slowing begins a fixed number of cells before the target. Once the interval reaches
 * the precomputed lastSpeed, the spin stops and CHGameController.UI.FinishRoll is called. ReStart
 * blinks the marker until the next spin.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WhileCore : MonoBehaviour
{
    public int lastCount = 10;
    public int x = 9;
    public int y = 9;
    public List<Image> objs = new List<Image>();
    public List<Sprite> sprites = new List<Sprite>();
    public Transform pos;
    public Sprite lastRecord;
    public float reduceSpeed = 0.001f;
    public float addSpeed = 0.01f;
    public float startSpeed = 0.05f;
    public float maxSpeed = 0.1f;
    private float lastSpeed;
    private int getIndex = 15;
    private Image curImg;
    private bool up = false;
    [HideInInspector]
    public bool Get;
    [HideInInspector]
    public bool roll = false;//是否开始转动
    [HideInInspector]
    public bool shan = false;//转动完成 闪烁

    private int index;
    public bool ran = false;
    private bool isAdd = false;//是否不断加速
    private float nowSpeed;
    private float nowTime;
    private float delayTime;
    private int nowIndex = 0;
    bool reduce;
    float addSp;


    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Children are read as a row-major grid of x columns and y rows; with 9 by 9 the ring holds 9
    /// top, 8 right, 7 bottom and 8 left cells, 32 in all, in clockwise order.
    /// </summary>
    private void Init()
    {
        objs.Clear();
        int allcount = transform.childCount;
        //最上方一行
        for (int i = 0; i < x; i++)
        {
            objs.Add(transform.GetChild(i).GetComponent<Image>());
        }
        //最右边的为每行第最后一个子物体
        for (int i = 1; i < y; i++)
        {
            //顺时针转动圈
            int index = i * x + x - 1;
            objs.Add(transform.GetChild(index).GetComponent<Image>());
        }
        //最下方一行
        for (int i = x - 1; i > 1; i--)
        {
            //顺时针转动圈
            int index = x * (y - 1) + i - 1;
            objs.Add(transform.GetChild(index).GetComponent<Image>());
        }
        //最左边向上
        for (int i = y - 1; i > 0; i--)
        {
            int index = i * x;
            objs.Add(transform.GetChild(index).GetComponent<Image>());
        }
        //数字块全部设为空
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        //外圈设为数字
        int count = 0;
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].gameObject.SetActive(true);
            Image im = objs[i].GetComponent<Image>();
            im.sprite = sprites[count];
            im.SetNativeSize();
            count++;
            if (count >= sprites.Count)
            {
                count = 0;
            }
        }
    }
    /// <summary>
    /// Maps results 1 to 8 onto slots 0, 2, 4, 6, 1, 3, 5, 7 within each group of eight ring cells;
    /// any other value gives -1.
    /// </summary>
    private int ChangeIndex(int index)
    {
        if (index == 1) return 0;
        if (index == 2) return 2;
        if (index == 3) return 4;
        if (index == 4) return 6;
        if (index == 5) return 1;
        if (index == 6) return 3;
        if (index == 7) return 5;
        if (index == 8) return 7;
        return -1;
    }

    public void SRoll(int index)
    {
        Get = false;
        delayTime = Time.time;
        index = ChangeIndex(index);
        int allround = UnityEngine.Random.Range(0, 4);//随机额外转动0到3圈
        // Example: result 5 maps to 1, and with 2 extra rounds the target cell is 17.
        index = index + allround * 8;

        if (lastRecord != null)
        {
            objs[nowIndex].GetComponent<Image>().sprite = lastRecord;
        }

        isAdd = true;
        roll = true;
        nowSpeed = startSpeed;
        addSp = 0;
        getIndex = index;
        reduce = false;
        float allSp = 0;
        float reduceSp = 0;
        lastSpeed = maxSpeed;
        // lastSpeed is the step interval at which the spin stops: maxSpeed plus reduceSpeed times
        // 1 through lastCount, so 0.1 with 0.001 and 10 gives 0.155. Roll adds the same growing
        // increments once slowing starts, so it stops lastCount steps later.
        for (int i = 0; i < lastCount; i++)
        {
            reduceSp += reduceSpeed;
            lastSpeed += reduceSp;
            allSp += lastSpeed;
        }
    }

    void Update()
    {
        if (roll)
        {
            shan = false;
            pos.gameObject.SetActive(true);
            Roll();

            if (Time.time - delayTime > 3.5f)
            {
                Get = true;
            }
        }


    }

    public void StopRoll()
    {
        roll = false;
        Get = false;
        var tempImg = objs[nowIndex].GetComponent<Image>();
        if (lastRecord != null)
        {
            tempImg.sprite = lastRecord;
        }
    }


    void Roll()
    {
        // nowSpeed is the number of seconds between steps; while it is above maxSpeed it drops by
        // addSpeed each step until it is clamped to maxSpeed.
        if (Time.time - nowTime >= nowSpeed)
        {
            if (isAdd)//加速
            {
                if (nowSpeed > maxSpeed)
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

            }

            
            SoundManager.PlaySound("runSound", 5);
            nowTime = Time.time;

            var tempImg = objs[nowIndex].GetComponent<Image>();
            if (lastRecord != null)
            {
                tempImg.sprite = lastRecord;
            }

            nowIndex++;
            if (nowIndex == objs.Count)
            {
                nowIndex = 0;
            }
            var img = objs[nowIndex].GetComponent<Image>();
            pos.transform.position = img.transform.position;
            // The marker's inner image shows the sprite for the cell's slot within its group of
            // eight.
            index = nowIndex % 8;
            pos.GetChild(0).GetComponent<Image>().sprite = sprites[index];
            
            
            if (nowIndex >= objs.Count)
            {
                nowIndex = 0;
            }
            if (Get)
            {
                // Slowing starts one cell after GetIndex's result; with target 17 and lastCount 10
                // it starts at cell 8, and the tenth increase lands on 17, where the stop check
                // fires.
                if (nowIndex == (GetIndex(getIndex) + 1) % objs.Count)
                {
                    reduce = true;
                }

            }
            
            
            if(reduce)
            {
                addSp += reduceSpeed;

                nowSpeed += addSp;

            }

            if (nowSpeed >= lastSpeed)
            {
                roll = false;
                Get = false;
                CHGameController.UI.FinishRoll();

            }
        }
    }

    /// <summary>
    /// Returns the cell lastCount steps before the target, wrapping around the ring: target 3 with
    /// lastCount 10 on 32 cells gives 25. lastCount is first clamped to the ring size.
    /// </summary>
    private int GetIndex(int getIndex)
    {
        if (lastCount >= objs.Count)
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

    public void ReStart()
    {
        pos.transform.position = transform.GetChild(0).position;
        if (shan)
        {
            return;
        }
        shan = true;
        StartCoroutine(ShowShan());
    }

    /// <summary>
    /// Toggles the marker every half second; Update clears shan when a spin starts, which ends the
    /// loop.
    /// </summary>
    IEnumerator ShowShan()
    {
        while (shan)
        {
            yield return new WaitForSeconds(0.5f);
            pos.gameObject.SetActive(!pos.gameObject.activeSelf);
        }
    }

}
