/*
 * Runs one player seat in a fish-shooting game: its avatar, name, balance and cannon. For the
 * local user, Update aims the cannon at the mouse while MouseDown is set. At most once per
 * atkDelay, and only if gold covers the current level's cost, it deducts that cost, builds a shot
 * id, fires a pooled bullet and sends a FishShoot message. For other seats, ResShowBullet stores
 * the received shot and raises flags that Update consumes next frame to aim, fire one bullet and
 * play the barrel recoil. Gun level requests change gunIndex at once, but the shown barrel and atk
 * change only when ResGunLv gets a level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishPlayer : PlayerBase
{
    public Transform gun;
    public Transform gungrid;
    public Transform atkPos;

    public int atk = 1;

    public Bullet bullet;
    public Button reduceGunLvbt;
    public Button addGunLvbt;
    public FishPlayerInfo fishplayerinfo;

    public Vector3 gunpos;
    public Vector3 onclickpos;
    public bool MouseDown;

    public int gunIndex;
    public List<Sprite> sp=new List<Sprite>();

    /// <summary>
    /// Minimum seconds between two local shots, compared with the time of the last shot in atknow.
    /// </summary>
    private float atkDelay=0.4f;
    private FishShootInfo fsotherinfo;
    private FishShootInfo fsselfinfo;

    /// <summary>
    /// launch marks one pending remote bullet, run keeps the recoil animation going, and tui marks
    /// its outward phase.
    /// </summary>
    private bool launch=false;
    private bool run=false;
    private bool tui;

    private long SID;

    private float atknow;
    private float icenow;
    private float firenow;
    /// <summary>
    /// Cooldown length in seconds shared by both skills; the ice and fire sliders fill from 0 to 1
    /// over this span.
    /// </summary>
    private float skiltime=10;
    public Slider ice;
    public Slider fire;


    /// <summary>
    /// Bullet pool; inactive entries are reused by GetBullet before any new clone is made.
    /// </summary>
    private List<Bullet> bullets=new List<Bullet>();
    public Transform LeftGoldPos;
    public Transform rightDiamondPos;

    public Vector2 mousePos;
    private void Awake()
    {
        FindChild();
    }

    void FindChild()
    {
        gun = transform.Find("gun");
        gungrid = gun.Find("gun");
        atkPos = gun.Find("atkPos");
        head = transform.Find("Image").Find("head").GetComponent<RawImage>();
        nametext = transform.Find("Image").Find("name").GetComponent<Text>();
        goldOrIngot = transform.Find("Image").Find("gold").GetComponent<Image>();
        goldOrIngottext = goldOrIngot.transform.Find("Text").GetComponent<Text>();
        // The bullet template sits two levels up, under SwanpPoint/bulletgrid, so this seat must
        // be nested at that depth.
        bullet = transform.parent.parent.Find("SwanpPoint").Find("bulletgrid").Find("bullet").GetComponent<Bullet>();
        gunpos = gun.localPosition;
    }
    

    public void SetPlayer(FishPlayerInfo info)
    {
        fishplayerinfo = info;
    }

    public void UpdatePlayer()
    {
        // An empty seat is hidden and given blank info, so later reads of fishplayerinfo do not
        // hit null.
        if ( fishplayerinfo == null || fishplayerinfo.uid <= 0)
        {
            gameObject.SetActive(false);
            fishplayerinfo = new FishPlayerInfo();
            return;
        }
        // Level buttons are wired only on the local user's seat, and the null check stops
        // listeners being added twice.
        if (fishplayerinfo.uid ==GameManager.user.uid &&reduceGunLvbt==null)
        {
            reduceGunLvbt = transform.Find("reduceGunLv").Find("reduceGunLv").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(reduceGunLvbt, ReqGunLv,0);
            addGunLvbt= transform.Find("addGunLv").Find("addGunLv").GetComponent<Button>();
            CommonController.AddOnClickListener<int>(addGunLvbt, ReqGunLv, 1);
        }

        string hurl = fishplayerinfo.headUrl;
        // A head value of five or more characters is treated as a remote address with quotes
        // stripped; a shorter one picks a bundled texture, e.g. "3" loads heads/head3.
        if (hurl.Length >= 5)
        {
            hurl = hurl.Replace("\"", "");
            HeadManager.ins.GetHead(head,hurl);
        }
        else
        {
            head.texture = Resources.Load<Texture>("heads/head" + hurl);
        }
        gameObject.SetActive(true);
        nametext.text = fishplayerinfo.nickName;
        UpdateGoldOrScore(fishplayerinfo.gold, 0, fishplayerinfo.ingot);
        ResGunLv(fishplayerinfo.nowBulletLV);
    }

    private void Update()
    {
        if (run)
        {
            if (fishplayerinfo.uid != GameManager.user.uid)
            {
                MouseFollow(fsotherinfo.angle);
                if (launch)
                {
                    InsBullet(1);
                    launch = false;
                }
            }

            // While tui holds, the barrel slides along its up axis at 30 units per second until it
            // is more than 8 from gunpos; the frame after that takes one more step and ends the
            // animation.
            if (tui)
            {
                gungrid.transform.Translate(gungrid.transform.up * Time.deltaTime * 30,Space.World);
                if (Vector2.Distance(gungrid.transform.localPosition, gunpos) > 8)
                {
                    tui = false;
                }
                
            }
            else
            {
               gungrid.transform.Translate(gungrid.transform.up*Time.deltaTime*30,Space.World);
                run = false;
            }
        }

        if (fishplayerinfo.uid == GameManager.user.uid)
        {
            if (!MouseDown)
            {
                return;
            }
            
            // Screen-space direction from gun to mouse; keeping it in onclickpos lets
            // ReqShowBullet send it as the shot angle.
            onclickpos = Input.mousePosition - gun.position;
            MouseFollow(onclickpos);
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
            {
                if ((Time.time - atknow) > atkDelay&&fishplayerinfo.gold>= FishGameController.UI.roomInfo.shootScoreList[gunIndex])
                {
                    atknow = Time.time;
                    // Shot id is uid times 10^13 plus Unix milliseconds, e.g. uid 7 and 1,234,567
                    // ms give 70,000,001,234,567. SID must be set before CreateFishShootInfo and
                    // ReqShowBullet, which both copy it.
                    SID = fishplayerinfo.uid * 10000000000000 + ConvertDateTimeInt(false);
                    fishplayerinfo.gold -= FishGameController.UI.roomInfo.shootScoreList[gunIndex];
                    CreateFishShootInfo();
                    InsBullet(0);
                    ReqShowBullet();
                }
            }

        }
    }

    public void MouseFollow( Vector3 v3)
    {
        // Vector3.forward as forward with v3 as up turns the gun only about the z axis, so its up
        // axis points along v3.
        Quaternion q = Quaternion.LookRotation(Vector3.forward, v3);
        gun.transform.rotation = q;
    }

    void InsBullet(int type)
    {
        Bullet go = GetBullet();
        go.transform.position = atkPos.transform.position;
        go.transform.rotation = atkPos.transform.rotation;
        go.gameObject.SetActive(true);
        // Levels 0–1 use sprite 0, levels 2–4 sprite 1, and all others sprite 2, so sp needs three
        // sprites; type 0 fires with the local shot info, type 1 with the received one.
        if (gunIndex==0||gunIndex==1)
        {
            if(type == 0)
                go.SetAtk(fsselfinfo, sp[0]);
            else if(type == 1)
                go.SetAtk(fsotherinfo, sp[0]);
            SoundManager.PlaySound("Fish/bullect1");
        }
        else if(gunIndex == 2 || gunIndex == 3 || gunIndex == 4)
        {
            if (type == 0)
                go.SetAtk(fsselfinfo, sp[1]);
            else if (type == 1)
                go.SetAtk(fsotherinfo, sp[1]);
            SoundManager.PlaySound("Fish/bullect2");
        }
        else
        {
            if (type == 0)
                go.SetAtk(fsselfinfo, sp[2]);
            else if (type == 1)
                go.SetAtk(fsotherinfo, sp[2]);
            SoundManager.PlaySound("Fish/bullect3");
        }
    }

    Bullet GetBullet()
    {
        // Reuses the first inactive bullet; if none, clones the template under bulletgrid at unit
        // scale and adds it to the pool.
        Bullet go = bullets.Find((Bullet g) => { return !g.gameObject.activeSelf; });
        if (go == null)
        {
            go = Instantiate(bullet);
            go.transform.SetParent(FishGameController.UI.bulletgrid);
            go.transform.localScale = Vector3.one;
            bullets.Add(go);
        }
        return go;
    }

    /// <summary>
    /// Time since the Unix epoch in UTC, in whole seconds when bflag is true and in milliseconds
    /// otherwise.
    /// </summary>
    long ConvertDateTimeInt(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        long ret;
        if (bflag)
        {
            ret = Convert.ToInt64(ts.TotalSeconds);
        }
        else
        {
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        }
        return ret;
    }

    void CreateFishShootInfo()
    {
        fsselfinfo = new FishShootInfo();
        fsselfinfo.uid = GameManager.user.uid;
        fsselfinfo.SID = SID;      
        // Room bullet speed multiplied by the target frame rate.
        fsselfinfo.sp = FishGameController.UI.roomInfo.bulletSpeed* Application.targetFrameRate;
    }



    public void ReqGunLv(int type)
    {
        if (type == 0)
        {
            gunIndex--;
        }
        else
        {
            gunIndex++;
        }
        // Levels wrap within 0 to 6, e.g. lowering from 0 gives 6 and raising from 6 gives 0; only
        // gunIndex changes here before the message is sent.
        if (gunIndex > 6)
            gunIndex = 0;
        else if (gunIndex < 0)
            gunIndex = 6;
        JSONObject jSON = new JSONObject();
        jSON.AddField("roomNum", FishGameController.UI.roomInfo.roomNum);
        jSON.AddField("uid", GameManager.user.uid);
        jSON.AddField("nowBulletLV", gunIndex);
        MyClient.ins.Send(MsgEnum.FishChangeBullet, jSON);
    }

    public void ReqShowBullet()
    {
        FishShootInfo fish = new FishShootInfo ();
        fish.roomNum = FishGameController.UI.roomInfo.roomNum;
        fish.uid = GameManager.user.uid;
        fish.SID = SID;
        fish.nowBulletLV = gunIndex;
        fish.angle = onclickpos;
        fish.FID = FishGameController.UI.roomInfo.FID;
        MyClient.ins.Send(MsgEnum.FishShoot, fish);
    }

    public void ResGunLv(int index)
    {
        fishplayerinfo.nowBulletLV = index;
        gunIndex = fishplayerinfo.nowBulletLV;
        for (int i = 0; i < gungrid.transform.childCount; i++)
        {
            gungrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        // The child index equals the level, so gungrid needs one child for each level that can
        // arrive.
        gungrid.transform.GetChild(fishplayerinfo.nowBulletLV).gameObject.SetActive(true);
        atk = FishGameController.UI.roomInfo.shootScoreList[fishplayerinfo.nowBulletLV];
    }

    public void ResShowBullet(FishShootInfo info)
    {
        fsotherinfo = info;
        launch = true;
        run = true;
        tui=true;
        // The barrel is reset to its origin before recoil starts, then gold drops by the cost of
        // the shot's level and the display is refreshed.
        gungrid.transform.localPosition = Vector3.zero;       
        
        fishplayerinfo.gold -= FishGameController.UI.roomInfo.shootScoreList[info.nowBulletLV];
        UpdateGoldOrScore(fishplayerinfo.gold);
    }

    //离线
    public void DissOnline(int v)
    {
        fishplayerinfo.isOnline = v;
        // The disconnected marker shows only when v is 0.
        transform.Find("Image").Find("diaoxian").gameObject.SetActive(v == 0);
    }

    private void UpdateSlider()
    {
        // Fill is the elapsed share of the cooldown, e.g. 4 seconds left of 10 gives (10 - 4) / 10
        // = 0.6; once the cooldown is over it stays full.
        if (icenow > Time.time)
        {
            float h = icenow - Time.time;
            ice.value = (skiltime - h) / skiltime;
        }
        else
        {
            ice.value = 1;
        }
        if (firenow > Time.time)
        {
            float f = firenow - Time.time;
            fire.value =  (skiltime -f) / skiltime;
        }
        else
        {
            fire.value = 1;
        }
    }

    public void SkillIce()
    {
        // Ice refuses while its cooldown runs; SkillFire has no such check and always restarts its
        // timer.
        if (Time.time - icenow < 0)
        {
            CommonController.ShowMessage("冷却中",2);
            return;
        }
        CommonController.ShowMessage("冻结看到的所有鱼，持续4秒", 2);
        icenow = Time.time + skiltime;
        SoundManager.PlaySound("AttackIce");
    }

    public void SkillFire()
    {
        firenow = Time.time + skiltime;
        SoundManager.PlaySound("AttackFire");
    }
}
