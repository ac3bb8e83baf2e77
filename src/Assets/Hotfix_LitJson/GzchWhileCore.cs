/*
 * Runs a spinner in which a marker steps around the border cells of a grid of child images,
 * speeding up, cruising, then slowing to stop on a chosen cell. Init gathers the border cells
 * once, in ring order, into objs. SRoll sets the target and resets the speeds. While roll is set,
 * Update calls Roll every frame, and 3.5 seconds after SRoll it sets Get so Roll can begin
 * braking. When the step interval reaches lastSpeed, Roll clears roll and calls
 * GzchGameController.UI.FinishRoll, and ReStart blinks the marker between spins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GzchWhileCore : MonoBehaviour
{
    [HideInInspector]
    public List<UnityEngine.UI.Image> objs = new List<UnityEngine.UI.Image>();
    public List<Sprite> sprites = new List<Sprite>();
    public Transform pos;
    public Sprite lastRecord;
    private UnityEngine.UI.Image curImg;
    public int lastCount = 12;
    public int x = 9;
    public int y = 9;
    public float reduceSpeed = 0.011f;//速度增量
    public float addSpeed = 0.02f;//速度 增量
    private float lastSpeed;
    public float startSpeed = 0.2f;
    public float maxSpeed = 0.06f;
    bool up = false;
    bool isAdd = false;

    float nowSpeed;
    float nowTime;
    float delayTime;
    int nowIndex = 0;
    bool reduce = false;
    private int getIndex = 15;
    float addSp;
    public bool Get;
    public bool roll;
    public bool shan = false;
    public int index;
    public void Awake()
    {
        Init();
    }
    void Init()
    {
        if (objs.Count!=0)
        {
            return;
        }

        // Walks the ring clockwise from the top-left child: the top row, the right column, the
        // bottom row from right to left without its corners, then the left column upward. With x =
        // y = 9 that is 9 + 8 + 7 + 8 = 32 cells.
        for (int i = 0; i < x; i++)
        {
            objs.Add(transform.GetChild(i).GetComponent<UnityEngine.UI.Image>());
        }
        for (int i = 1; i < y; i++)
        {
            var index = i * x + x - 1;
            objs.Add(transform.GetChild(index).GetComponent<UnityEngine.UI.Image>());
        }
        for (int i = x - 1; i > 1; i--)
        {
            var index = x * (y - 1) + (i - 1);
            objs.Add(transform.GetChild(index).GetComponent<UnityEngine.UI.Image>());
        }
        for (int i = y - 1; i > 0; i--)
        {
            var index = i * x;
            objs.Add(transform.GetChild(index).GetComponent<UnityEngine.UI.Image>());
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        var ttt = 0;
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].gameObject.SetActive(true);
            var img = objs[i].GetComponent<UnityEngine.UI.Image>();
            img.sprite = sprites[ttt];
            img.SetNativeSize();
            ttt++;
            if (ttt >= sprites.Count)
            {
                ttt = 0;
            }
        }
        Debug.Log(objs.Count);
    }
    void Update()
    {
        if (roll)
        {
            Roll();
            // Braking is allowed only 3.5 seconds after SRoll, so the marker spins at least that
            // long before Roll starts looking for the braking cell.
            if (Time.time - delayTime > 3.5f)
            {
                Get = true;
            }
        }
    }
    /// <summary>
    /// Maps an outcome 1–8 to a ring offset: 1, 5, 2, 6, 3, 7, 4 and 8 go to 0 through 7 in that
    /// order, and any other value gives -1.
    /// </summary>
    private int ChangeIndex(int index)
    {

        if (index == 1)
        {
            return 0;
        }
        if (index == 2)
        {
            return 2;
        }
        if (index == 3)
        {
            return 4;
        }
        if (index == 4)
        {
            return 6;
        }
        if (index == 5)
        {
            return 1;
        }
         if (index == 6)
        {
            return 3;
        }
        if (index == 7)
        {
            return 5;
        }
        if (index == 8)
        {
            return 7;
        }

        return -1;
    }
    public void SRoll(int index)
    {
        Get = false;
        delayTime = Time.time;

        index = ChangeIndex(index);
        var ccc = UnityEngine.Random.Range(0, 4);//随机成几圈
        // Adds 0 to 3 extra laps of eight cells, since the int overload of Random.Range excludes
        // 4. For example, outcome 2 with ccc = 3 targets cell 2 + 24 = 26.
        index = index + ccc * 8;

        if (lastRecord != null)
        {
            objs[nowIndex].GetComponent<UnityEngine.UI.Image>().sprite = lastRecord;
        }
        nowIndex = 0;
        isAdd = true;
        roll = true;
        nowSpeed = startSpeed;
        addSp = 0;
        this.getIndex = index;
        reduce = false;
        float b = 0;
        lastSpeed = maxSpeed;
        // lastSpeed = maxSpeed + reduceSpeed·(1 + 2 + … + lastCount), which with the defaults is
        // 0.06 + 0.011·78 = 0.918 s. That is the sum Roll's braking builds up over lastCount
        // steps.
        for (int i = 0; i < lastCount; i++)
        {
            b += reduceSpeed;
            lastSpeed += b;
        }
    }
    public void StopRoll()
    {
        roll = false;
        Get = false;
        var img = objs[nowIndex].GetComponent<UnityEngine.UI.Image>();
        if (lastRecord != null)
        {
            img.sprite = lastRecord;
        }
    }
    void Roll()
    {
        shan = false;
        pos.gameObject.SetActive(true);
        if (Time.time - nowTime < nowSpeed)
        {
            return;
        }
        // In the acceleration phase the interval drops by addSpeed each step until it is no longer
        // above maxSpeed. It is then clamped to maxSpeed, and isAdd stays off for the rest of the
        // spin.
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
        SoundManager.PlaySound("ppc/DISPATCH_CARD", 5);
        nowTime = Time.time;
        var img = objs[nowIndex].GetComponent<UnityEngine.UI.Image>();
        if (lastRecord != null)
        {
            img.sprite = lastRecord;
        }
        nowIndex = nowIndex + 1;
        if (nowIndex == objs.Count)
        {
            nowIndex = 0;
        }
        var b = objs[nowIndex].GetComponent<UnityEngine.UI.Image>();
        pos.transform.position = b.transform.position;
        index = (nowIndex % 8) + 1;
        pos.Find("chebiao").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("ppc/车标/" + index);
        if (nowIndex >= objs.Count)
        {
            nowIndex = 0;
        }
        if (Get)
        {
            // Braking starts on the cell after GetIndex, and each later step adds a growing addSp,
            // so after lastCount steps nowSpeed reaches lastSpeed with the marker on getIndex. For
            // example, with getIndex 20 and lastCount 12, braking starts at cell 9 and stops on
            // cell 20.
            if (nowIndex == (this.GetIndex(getIndex) + 1) % objs.Count)
            {
                reduce = true;
            }
        }

        if (reduce)
        {
            addSp += reduceSpeed;
            nowSpeed += addSp;
        }
        if (nowSpeed >= lastSpeed)
        {
            roll = false;
            Get = false;
            GzchGameController.UI.FinishRoll();
        }
    }
    public void ReStart()
    {
        pos.transform.position = transform.GetChild(0).position;
        index = 1;
        pos.Find("chebiao").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("ppc/车标/" + index);
        // The shan flag keeps a second blink coroutine from starting. Roll clears it, which ends
        // ShowShan's loop at its next wake.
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
            pos.gameObject.SetActive(!pos.gameObject.activeSelf);
        }
    }
    /// <summary>
    /// Returns the cell lastCount steps before getIndex, wrapping below zero. With 32 cells and
    /// lastCount 12, 20 gives 8 and 5 gives 25.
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
