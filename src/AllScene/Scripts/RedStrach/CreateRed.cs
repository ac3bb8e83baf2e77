/*
 * Runs one round of the red-envelope grab on the client. CreateHongBao takes the round's start
 * info, fills shuffled pools of envelope types and speed factors, and a coroutine spawns pooled
 * Red objects across the round. OpenRed adds each opened prize to a running total, plays effects
 * and flies coin images to the matching counter. Every frame, Update ticks the countdown and steps
 * the shown counter toward its total. GetBigReds must run before OpenRed, because the firework
 * check reads the room info it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateRed : MonoBehaviour
{
    public List<Red> reds = new List<Red>();
    public List<Image> golds = new List<Image>();
    /// <summary>
    /// Envelope type codes for the round, filled by InitAllRed and drawn without replacement by
    /// GetRedType.
    /// </summary>
    List<int> allRedType = new List<int>();
    List<int> allRedSpped = new List<int>();
    /// <summary>
    /// Prize amounts from the start info, one list per prize kind, drawn by the public
    /// GetRed...Count methods.
    /// </summary>
    List<long> allGoldCount = new List<long>();
    List<long> allIngotCount = new List<long>();
    List<long> allRedCount = new List<long>();

    public Transform grid;
    public Transform goldgrid;

    public GameObject preparetime;
    public GameObject nored;
    public GameObject noaward;
    public RedPrepare redprepare;

    public Red red;

    public Image goldORingot;

    public Text goldtext;
    public Text ingottext;
    public Text redchiptext;
    public Text lefttimetext;
    public Text noredtext;
    public Text noawardtext;

    public Button startButton;
    public Button noawardButton;

    [HideInInspector]
    public float leftTime;
    [HideInInspector]
    public float allTime;

    RedStartOpenRedInfo startinfo;
    RedOpenRedInfo openinfo;
    RedRoomInfo roinfo;

    private long allredcount;
    /// <summary>
    /// Running totals of prizes opened this round, reset by ZeroScore.
    /// </summary>
    private long goldtemp;
    private long ingottemp;
    private long redchiptemp;

    /// <summary>
    /// Values currently shown on the counters; TempScore moves them toward the totals above.
    /// </summary>
    private long nowgold;
    private long nowingot;
    private long nowred;

    /// <summary>
    /// Per-frame step for each counter, which OpenRed sets to a twentieth of the last prize,
    /// rounded up.
    /// </summary>
    private long onceChangeGold;
    private long onceChangeIngot;
    private long onceChangeRed;

    private void Update()
    {
        SurplusTime();
        TempScore();
    }

    /// <summary>
    /// Resolves all children by path and wires both buttons. Callers that guard it with grid ==
    /// null run it only until grid is set, so the listeners are added once.
    /// </summary>
    void FindGetChild()
    {
        grid = transform.Find("Image").Find("grid").GetComponent<Transform>();
        goldgrid = transform.Find("goldgrid").GetComponent<Transform>();
        preparetime = grid.transform.Find("preparetime").gameObject;
        nored = transform.Find("nored").gameObject;
        noaward = transform.Find("noaward").gameObject;
        redprepare = grid.transform.Find("prepare").GetComponent<RedPrepare>();
        red = grid.transform.Find("red").GetComponent<Red>();
        goldORingot = goldgrid.transform.Find("gold").GetComponent<Image>();

        goldtext = transform.Find("goldOringot").Find("gold").Find("Text").GetComponent<Text>();
        ingottext = transform.Find("goldOringot").Find("ingot").Find("Text").GetComponent<Text>();
        redchiptext = transform.Find("goldOringot").Find("redchip").Find("Text").GetComponent<Text>();

        lefttimetext = transform.Find("lefttime").GetComponent<Text>();
        noredtext = nored.transform.Find("nored").GetComponent<Text>();
        noawardtext = noaward.transform.Find("noaward").GetComponent<Text>();

        startButton = transform.Find("start").GetComponent<Button>();
        startButton.onClick.AddListener(StartHongBao);

        noawardButton = noaward.transform.Find("Image").GetComponent<Button>();
        noawardButton.onClick.AddListener(OnClickAward);
    }

    public void GetBigReds(RedRoomInfo info)
    {
        if (grid == null)
        {
            FindGetChild();
            ZeroScore();
        }
        roinfo = info;
        redprepare.BigReds(roinfo);
    }

    //是否有红包
    public void IsHaveRed(int type)
    {
        if (grid == null)
        {
            FindGetChild(); ZeroScore();
        }
        redprepare.gameObject.SetActive(true);
        redprepare.IsCreateRed = true;
        // A positive type shows the start button. Zero or below shows the no-envelope panel
        // instead, with -1 choosing the closed-game message.
        startButton.gameObject.SetActive(type > 0 ? true : false);
        nored.gameObject.SetActive(type > 0 ? false : true);
        if (type == -1)
        {
            noredtext.text = "当前游戏暂不开放!";
        }
        else
        {
            noredtext.text = "您当前没有红包";
        }
    }

    public void IsHaveAward()
    {
        noaward.gameObject.SetActive(true);
        noawardtext.text = "您没有抢到任何红包\n请继续努力";
    }

    public void OnClickAward()
    {
        noaward.gameObject.SetActive(false);
        RedSnatchController.UI.ReqRedCount();
    }

    public void StartHongBao()
    {
        SoundManager.PlayMusic("RedSound/1111");
        SoundManager.PlaySound("RedSound/ready", 5f);
        CommonController.ShowLog();
        // The request carries no payload; envelopes only appear once CreateHongBao is called with
        // the start info.
        MyClient.ins.Send(MsgEnum.RedStartOpenRed, null);
    }

    /// <summary>
    /// 购买红包场次
    /// </summary>
    public void BuyHongBao()
    {
        CommonController.ShowLog();
        MyClient.ins.Send(MsgEnum.RedBuyOpenCount, null);
    }

    #region 红包生成逻辑
    public void SurplusTime()
    {
        if (grid == null)
        {
            FindGetChild();
            ZeroScore();
        }
        if (leftTime > 0)
        {
            leftTime -= Time.deltaTime;
        }
        else
        {
            leftTime = 0;
        }
        // Shows seconds and hundredths as two digits each; e.g. 12.345 left gives seconds 12 and
        // temp 34, so the text reads 12:34.
        int temp = (int)((leftTime - (int)leftTime) * 100);
        lefttimetext.text = ((int)leftTime / 10).ToString() + ((int)leftTime % 10).ToString() + ":" + (temp / 10).ToString() + (temp % 10).ToString();
    }

    public void CreateHongBao(RedStartOpenRedInfo info)
    {
        ZeroScore();
        RoomInfo.status = 1;
        // Turns off the indicator that StartHongBao turned on with ShowLog().
        CommonController.ShowLog(false);
        startButton.gameObject.SetActive(false);
        redprepare.gameObject.SetActive(false);
        nored.gameObject.SetActive(false);

        preparetime.gameObject.SetActive(true);
        StartCoroutine(LeftTimeSound());
        startinfo = info;
        leftTime = startinfo.leftTime;
        allTime = startinfo.allTime;
        allredcount = startinfo.goldCount + startinfo.ingotCount + startinfo.redCount + startinfo.bombCount + startinfo.unknownCount;

        allGoldCount = startinfo.goldReds;
        allIngotCount = startinfo.ingotReds;
        allRedCount = startinfo.redReds;
        StartCoroutine(CreateHongbao());
    }

    IEnumerator CreateHongbao()
    {
        StartCoroutine(WaitStart());
        // Spawning starts at 3.2 s, just after LeftTimeSound's ticks end, while WaitStart hides
        // the prepare countdown at 4 s.
        yield return new WaitForSeconds(3.2f);
        InitAllRed();
        for (int i = 0; i < allredcount; i++)
        {
            RoomInfo.status = 2;
            // Half the elapsed fraction of the round, from 0 to 0.5. For example, allTime 30 with
            // 15 s left gives 0.25, so factor-1 and factor-2 envelopes speed up 1.25 and 2.5
            // times.
            float time = ((allTime - leftTime) / allTime) * 0.5f;
            Red go = GetRed();
            // OpenRed finds this envelope again through the index, which comes back in the open
            // result as x.
            go.redindex = i;
            int x = Random.Range(-230, 230);
            int y = Random.Range(290, 350);
            go.transform.localPosition = new Vector2(x, y);
            go.GetComponent<ReMoveSelf>().MovespeedYY *= (1 + time) * GetRedSpeed();
            go.GetRedType(GetRedType());
            // Spreads the spawns over allTime minus 5 seconds; e.g. allTime 25 with 10 envelopes
            // waits 2 s between spawns.
            yield return new WaitForSeconds((startinfo.allTime - 5) / allredcount);
        }
    }

    IEnumerator WaitStart()
    {
        yield return new WaitForSeconds(4f);
        preparetime.gameObject.SetActive(false);
    }

    IEnumerator LeftTimeSound()
    {
        yield return new WaitForSeconds(0.1f);
        SoundManager.PlaySound("RedSound/compCard_card", 5f);
        yield return new WaitForSeconds(1f);
        SoundManager.PlaySound("RedSound/compCard_card", 5f);
        yield return new WaitForSeconds(1f);
        SoundManager.PlaySound("RedSound/compCard_card", 5f);
        yield return new WaitForSeconds(1f);
        SoundManager.PlayMusic("RedSound/bgmpj2 抢");
    }

    /// <summary>
    /// Reuses the first inactive envelope; otherwise it clones the template under grid, resets its
    /// scale to one and adds it to the pool.
    /// </summary>
    Red GetRed()
    {
        Red So = reds.Find(go => go.gameObject.activeSelf == false);

        if (So == null)
        {
            So = Instantiate(red);
            So.transform.SetParent(grid.transform);
            So.transform.localScale = Vector3.one;
            reds.Add(So);
        }
        So.gameObject.SetActive(true);

        return So;
    }

    int GetRedType()
    {
        // Draws without replacement: Remove deletes the first equal value, which matches the
        // picked one because equal codes are interchangeable. On an empty pool the index lookup
        // throws, so draws must not outnumber the pool.
        int index = Random.Range(0, allRedType.Count);
        int type = allRedType[index];
        allRedType.Remove(type);
        return type;
    }

    int GetRedSpeed()
    {
        int index = Random.Range(0, allRedSpped.Count);
        int speed = allRedSpped[index];
        allRedSpped.Remove(speed);
        return speed;
    }

    public int GetRedGoldCount()
    {
        // Same draw as GetRedType; the value is cast to int, and Remove matches it back against
        // the long list.
        int index = Random.Range(0, allGoldCount.Count);
        int type = (int)allGoldCount[index];
        allGoldCount.Remove(type);
        return type;
    }

    public int GetRedIngotCount()
    {
        int index = Random.Range(0, allIngotCount.Count);
        int type = (int)allIngotCount[index];
        allIngotCount.Remove(type);
        return type;
    }

    public int GetRedRedCount()
    {
        int index = Random.Range(0, allRedCount.Count);
        int type = (int)allRedCount[index];
        allRedCount.Remove(type);
        return type;
    }

    /// <summary>
    /// Codes used throughout are 0 gold, 2 ingot, 3 red chip, 4 bomb and 5 unknown, each repeated
    /// by its count from the start info.
    /// </summary>
    void InitAllRed()
    {
        for (int i = 0; i < startinfo.goldCount; i++)
        {
            allRedType.Add(0);
        }
        for (int i = 0; i < startinfo.ingotCount; i++)
        {
            allRedType.Add(2);
        }
        for (int i = 0; i < startinfo.redCount; i++)
        {
            allRedType.Add(3);
        }
        for (int i = 0; i < startinfo.bombCount; i++)
        {
            allRedType.Add(4);
        }
        for (int i = 0; i < startinfo.unknownCount; i++)
        {
            allRedType.Add(5);
        }
        // For three or more types the speed pool has the same size, with three entries at factor 2
        // and the rest at 1; e.g. 10 types give seven 1s and three 2s.
        for (int i = 0; i < allRedType.Count - 3; i++)
        {
            allRedSpped.Add(1);
        }
        allRedSpped.Add(2);
        allRedSpped.Add(2);
        allRedSpped.Add(2);
    }


    /// <summary>
    /// Searches the whole pool, inactive envelopes included, and returns the first match or null.
    /// </summary>
    Red FindRedByIndex(int index)
    {
        return reds.Find(go => go.redindex == index);
    }

    public void OpenRed(RedOpenRedInfo info)
    {
        openinfo = info;
        switch (openinfo.type)
        {
            case 0:
                goldtemp += openinfo.prizeCount; 
                // Lets the counter reach the new total in about 20 frames; e.g. a prize of 45
                // gives 2.25, rounded up to 3 per frame.
                onceChangeGold = CeilToInt(openinfo.prizeCount / 20f);
                break;
            case 2:
                ingottemp += openinfo.prizeCount; 
                onceChangeIngot = CeilToInt(openinfo.prizeCount / 20f);
                break;
            case 3:
                redchiptemp += openinfo.prizeCount; 
                onceChangeRed = CeilToInt(openinfo.prizeCount / 20f);
                break;
        }
        PlayerSoundOrEffect();
        // A result whose envelope is not in the pool still updates totals and effects but spawns
        // no coins.
        if (FindRedByIndex(info.x) != null)
        {
            FindRedByIndex(info.x).ChangeScore(info);
        }
        else
        {
            return;
        }
        if (openinfo.type != 4)
        {
            for (int i = 0; i < 5; i++)
            {
                StartCoroutine(CreateGold(openinfo.type, openinfo.x));
            }
        }
        // StartCoroutine runs each CreateGold up to its first yield at once, so the coins read the
        // envelope's position before it returns to the pool here.
        FindRedByIndex(info.x).gameObject.SetActive(false);
    }

    IEnumerator CreateGold(int type, int index)
    {
        Image go = GetGold();
        int x = Random.Range(-50, 50);
        int y = Random.Range(-40, 40);
        Vector2 pos = FindRedByIndex(index).transform.position + new Vector3(x, y);

        go.transform.position = pos;
        yield return new WaitForSeconds(0.5f);
        SoundManager.PlaySound("SHZ/金币掉落", 5f);
        yield return new WaitForSeconds(1.5f);

        // After the 2 s pause, the coin flies to the counter for its type at a random start speed
        // from 800 to 999. Coins of other types stay where they were placed.
        int i = Random.Range(800, 1000);
        switch (type)
        {
            case 0:
                go.GetComponent<MoveTo>().startSpeed = i;
                go.GetComponent<MoveTo>().Move(pos, goldtext.transform.position, false);
                break;
            case 2:
                go.GetComponent<MoveTo>().startSpeed = i;
                go.GetComponent<MoveTo>().Move(pos, ingottext.transform.position, false);
                break;
            case 3:
                go.GetComponent<MoveTo>().startSpeed = i;
                go.GetComponent<MoveTo>().Move(pos, redchiptext.transform.position, false);
                break;
        }
    }

    /// <summary>
    /// Same pooling as GetRed, cloning the goldORingot template under goldgrid.
    /// </summary>
    Image GetGold()
    {
        Image So = golds.Find(go => go.gameObject.activeSelf == false);

        if (So == null)
        {
            So = Instantiate(goldORingot);
            So.transform.SetParent(goldgrid);
            So.transform.localScale = Vector3.one;
            golds.Add(So);
        }
        So.gameObject.SetActive(true);

        return So;
    }
    #endregion

    #region 红包拾取特效/声音
    public void PlayerSoundOrEffect()
    {
        // Reads roinfo, which GetBigReds sets. Each big-prize entry whose type and amount match
        // the result plays a firework.
        foreach (var item in roinfo.bigReds)
        {
            if (openinfo.type == item.type && openinfo.prizeCount == item.prizeCount)
            {
                FaceManager.PlayfaceAtLocalPos("red/bigredyanhua", Vector3.zero, 2f);
            }
        }
        switch (openinfo.type)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                if (FindRedByIndex(openinfo.x) != null)
                {
                    SoundManager.PlaySound("签到得金币");
                    FaceManager.Playface("red/explode", FindRedByIndex(openinfo.x).transform.position, 0.5f);
                }
                break;
            case 4:
                SoundManager.PlaySound("DZSound/common/boom");
                FaceManager.PlayfaceAtLocalPos("dzeffert/zhadan", Vector3.zero, 5f);
                break;
        }
    }

    public void TempScore()
    {
        // Only the type of the latest result animates; a counter left mid-way by a newer result of
        // another type keeps its partial value.
        if (openinfo != null)
        {
            switch (openinfo.type)
            {
                case 0:
                    nowgold += onceChangeGold;
                    if(nowgold > goldtemp)
                    {
                        nowgold = goldtemp;
                    }
                    goldtext.text = nowgold.ToString();
                    if (nowgold < 1000000) { goldtext.transform.localScale = new Vector3(0.28f, 0.33f); }
                    if (nowgold >= 1000000 && goldtemp < 10000000) { goldtext.transform.localScale = new Vector3(0.24f, 0.28f); }
                    if (nowgold >= 10000000) { goldtext.transform.localScale = new Vector3(0.22f, 0.25f); }
                        break;
                case 2:
                    nowingot += onceChangeIngot;
                    if (nowingot > ingottemp)
                    {
                        nowingot = ingottemp;
                    }
                    ingottext.text = nowingot.ToString();
                    if (nowingot < 1000000) { ingottext.transform.localScale = new Vector3(0.3f, 0.35f); }
                    if (nowingot >= 1000000 && ingottemp < 10000000) { ingottext.transform.localScale = new Vector3(0.24f, 0.28f); }
                    if (nowingot >= 10000000) { ingottext.transform.localScale = new Vector3(0.22f, 0.25f); }
                    break;
                case 3:
                    nowred += onceChangeRed;
                    if (nowred > redchiptemp)
                    {
                        nowred = redchiptemp;
                    }
                    redchiptext.text = nowred.ToString();
                    if (nowred < 1000000) { redchiptext.transform.localScale = new Vector3(0.3f, 0.35f); }
                    if (nowred >= 1000000 && redchiptemp < 10000000) { redchiptext.transform.localScale = new Vector3(0.24f, 0.28f); }
                    if (nowred >= 10000000) { redchiptext.transform.localScale = new Vector3(0.22f, 0.25f); }
                    break;
                case 4:
                    // After a bomb, ZeroScore runs every frame until another result arrives,
                    // wiping all collected totals.
                    ZeroScore();
                    break;
            }
        }
    }

    /// <summary>
    /// Clears the totals and their texts but not the shown values; TempScore's clamp pulls those
    /// down to the new totals on the next open.
    /// </summary>
    public void ZeroScore()
    {
        goldtemp = 0;
        ingottemp = 0;
        redchiptemp = 0;

        goldtext.text = goldtemp.ToString();
        ingottext.text = ingottemp.ToString();
        redchiptext.text = redchiptemp.ToString();
    }
    #endregion

    /// <summary>
    /// Rounds positive fractions up and negative fractions away from zero, because the cast
    /// truncates toward zero; e.g. 2.25 becomes 3.25 then 3, and -2.5 becomes -3.5 then -3.
    /// </summary>
    public int CeilToInt(float x)
    {
        if (x > 0)
        {
            if (x % 1 > 0)
            {
                x++;
            }
        }
        else if (x < 0)
        {
            if (x % 1 < 0)
            {
                x--;
            }
        }
        return (int)x;
    }
}
