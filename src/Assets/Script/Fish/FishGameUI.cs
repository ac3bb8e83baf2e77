/*
 * Drives the fish room screen from server messages. Room info fills the seat list and each
 * FishPlayer seat, and frame ticks update the wave countdown. Join, leave, shoot, bullet-level,
 * offline, fish and tide messages are decoded and passed either to the seat found by uid or to the
 * SwanpEnemy and Wave components. Seats are the children of the players transform in index order,
 * and a player's seatNum picks the seat that shows them. Leaving is requested from the back button
 * and answered by ResLeaveRoom.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishGameUI :GameUIBase
{
    [Header("位置")]
    public Transform playergrid;
    public Transform bulletgrid;
    public Transform wanggrid;
    public Transform fishgrid;

    [Header("脚本")]
    public List<FishPlayer> players = new List<FishPlayer>();
    public List<FishPlayerInfo> playerinfos = new List<FishPlayerInfo>();
    public Wave wave;
    public SwanpEnemy swanpEnemy;

    [Header("SomeThing")]
    public Text waveText;
    public Button backbt;
    public FishRoomInfo roomInfo;


    private bool addSpeed=false;
    private void Awake()
    {
        FindChild();
        SoundManager.PlayMusic("fish/BGMusic_Main");
    }

    /// <summary>
    /// Lookups only run when playergrid was not set in the Inspector; each child of players becomes
    /// a seat whose localIndex is its child index.
    /// </summary>
    void FindChild()
    {
        if (playergrid == null)
        {
            Bgs = transform.Find("bg").GetComponent<Image>();
            playergrid = transform.Find("players");
            bulletgrid = transform.Find("SwanpPoint").Find("bulletgrid");
            wanggrid= transform.Find("SwanpPoint").Find("wanggrid");
            fishgrid= transform.Find("SwanpPoint").Find("fishgrid");
            wave = Bgs.transform.Find("wave").GetComponent<Wave>();
            swanpEnemy= transform.Find("SwanpPoint").GetComponent<SwanpEnemy>();
            waveText= transform.Find("bg").Find("time").GetComponent<Text>();
            backbt= transform.Find("back").GetComponent<Button>();
            backbt.onClick.AddListener(OnClickLeaveRoom);   
            for (int i = 0; i < playergrid.childCount; i++)
            {
                FishPlayer go = playergrid.GetChild(i).GetComponent<FishPlayer>();
                go.localIndex = i;
                players.Add(go);
            }
        }
    }

    public FishPlayer FindPlayerByID(long uid)
    {
        // Returns null when no seat holds that uid.
        return players.Find((FishPlayer go)=> {
            return go.fishplayerinfo.uid == uid;
        });
    }

    public void SetBg(int index)
    {
        Bgs.sprite = Resources.Load<Sprite>("Fish/bg"+index);
    }
    
    public void GetRoomInfo(JSONObject data)
    {
        CommonController.ShowLog(false,false);
        roomInfo = data.DeserializeObject<FishRoomInfo>();
        RoomInfo.roomType = roomInfo.roomType;
        SetBg(0);
        playerinfos = roomInfo.players;
        UpdatePlayers();
    }

    public void SetFrame(JSONObject data)
    {
        // Stored on roomInfo so ReqShowBullet in FishPlayer can stamp shots with the current
        // frame.
        int FID = data.GetInt("FID");
        roomInfo.FID = FID;
        int time = roomInfo.waveTime / 1000;
        int delay= roomInfo.waveDelay / 1000; 
        // The countdown counts 25 frame IDs as one second and repeats every time seconds. Example:
        // waveTime 60000 gives time 60, and FID 100 gives 100 % 1500 = 100, then 100 / 25 = 4, so
        // 56s. A waveTime under 1000 makes time zero, and the modulo then throws.
        int tt= (time - (FID % (time * 25)) / 25);
        waveText.text = "浪潮来临时间：" + tt + "s";
        // addSpeed makes FishAddSpeed fire once when the countdown drops below the delay. It
        // rearms once the countdown is back at or above the delay, for example after the cycle
        // wraps.
        if (tt < delay)
        {
            if (!addSpeed)
            {
                addSpeed = true;
                swanpEnemy.FishAddSpeed();
            }           
        }
        else if(tt>= delay)
        {
            addSpeed = false;
        }
    }

    public void ResPlayerJoin(JSONObject data)
    {
        FishPlayerInfo go = data.DeserializeObject<FishPlayerInfo>();
        CommonController.ShowMessage("玩家 " + MyText.SetBlue(go.nickName) + " 加入房间", 2); ;
        playerinfos.Add(go);
        UpdatePlayers();
    }

    public void UpdatePlayers()
    {
        // Every seat is hidden first; UpdatePlayer reactivates only the seats holding a player
        // with a positive uid.
        foreach(FishPlayer go in players)
        {
            go.gameObject.SetActive(false);
        }
        if (playerinfos.Count == 0)
        {
            for (int i = 0; i < players.Count; i++)
            {
                players[i].SetPlayer(null);  
                players[i].UpdatePlayer();
            }
            return;
        }
        for (int i = 0; i < playerinfos.Count; i++)
        {
            // seatNum indexes players directly, so it must be below the number of seat children.
            players[playerinfos[i].seatNum].SetPlayer(playerinfos[i]);
            players[playerinfos[i].seatNum].UpdatePlayer();
        }
    }
    public void OnClickLeaveRoom()
    {
        JSONObject jSON = new JSONObject();
        jSON.AddField("gameType", (int)GameType.fish);
        jSON.AddField("roomNum", roomInfo.roomNum);
        jSON.AddField("roomType", roomInfo.roomType);
        MyClient.ins.Send(MsgEnum.LeaveRoom, jSON);
    }

    public void ResLeaveRoom(JSONObject data)
    {
        // type 0 means the room was dissolved. type 1 means one player left: either this user, who
        // returns to the hall, or someone else, whose seat is cleared before the seats are
        // redrawn.
        int type = data.GetInt("type");
        string nickName = data.GetString("nickName");
        if (type == 0)
        {
            WindowsManager.ToHall();
            CommonController.ShowMessage("房间已被" + MyText.SetBlue(nickName) + "解散", 2);
        }
        if (type == 1)
        {
            if (data.GetInt("uid") == GameManager.user.uid)
            {
                WindowsManager.ToHall();
                CommonController.ShowMessage("您已离开房间", 2);
            }
            else
            {
                FishPlayerInfo go = playerinfos.Find((FishPlayerInfo g) =>
                {
                    return g.uid == data.GetInt("uid");
                });
                // With no matching entry, go is null and reading go.uid throws
                // NullReferenceException.
                playerinfos.Remove(go);
                FishPlayer p = FindPlayerByID(go.uid);
                p.SetPlayer(null);
                p.UpdatePlayer();
                UpdatePlayers();
                CommonController.ShowMessage(MyText.SetBlue(nickName) + "已离开房间", 2); ;
            }
        }
    }

    public void ResDissOnline(JSONObject data)
    {
        DissOnlineInfo info = data.DeserializeObject<DissOnlineInfo>();
        FindPlayerByID(info.uid).DissOnline(info.isOnline);
    }

    public void ResLivingFishs(JSONObject data)
    {
       FishLivingFishsInfo info= data.DeserializeObject<FishLivingFishsInfo>();
        swanpEnemy.ResLivingFishs(info);
    }

    public void ResSwanpFish(JSONObject data)
    {
        FishInfo info= data.DeserializeObject<FishInfo>();
        swanpEnemy.ResSwanpFish(info);
    }

    public void ResChangeBullet(JSONObject data)
    {
        FindPlayerByID(data.GetInt("uid")).ResGunLv(data.GetInt("nowBulletLV"));
    }

    public void ResShowBullet(JSONObject data)
    {
        FishShootInfo fsinfo= data.DeserializeObject<FishShootInfo>();
        // Routes the shot to the shooter's seat, which turns its gun, fires a bullet and deducts
        // the shot cost.
        FindPlayerByID(fsinfo.uid).ResShowBullet(fsinfo);
    }

    public void ResBulletBomb(JSONObject data)
    {
        FishBulletBombInfo info=data.DeserializeObject<FishBulletBombInfo>();
        swanpEnemy.ResBulletBomb(info);
    }

    public void ResFishDie(JSONObject data)
    {
        FishDieInfo info= data.DeserializeObject<FishDieInfo>();
        swanpEnemy.ResFishDie(info);
    }

    public void ResTide(JSONObject data)
    {
        FishWaveInfo info= data.DeserializeObject<FishWaveInfo>();
        wave.Go(info);
    }
}
