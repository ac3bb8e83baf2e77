/*
 * Drives the room screen of a game on a 15x15 board from server messages. Each Res/Get handler
 * deserializes a JSONObject, updates the shared static RoomInfo, and then updates the WZPlayer
 * slots or the WZMap board. Seats are shown relative to the local user, so UpdatePlayer has to run
 * after every change to RoomInfo.players to map server seat numbers onto local slots again. Board
 * clicks reach the server through WZItemPos and the local WZPlayer, while dissolve requests are
 * sent from here through MyClient. Init resets the board and every slot; it runs on Awake and
 * again at each game start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

public class WZGameUI : WindowBase
{
    /// <summary>
    /// Chooses which header texts UpdateMenue shows; GetRoomInfo sets it from the snapshot, and
    /// UpdateMenue also maps the value 2 to its own mode label.
    /// </summary>
    public int roomType = 1;//0:金币场 1：房卡场
    /// <summary>
    /// Seat slots set up in the scene. Each slot is matched by its localIndex, so every index from
    /// 0 to players.Count - 1 needs a slot, or FindPlayerByLocalIndex returns null.
    /// </summary>
    public List<WZPlayer> players = new List<WZPlayer>();
    public WZMap map;
    /// <summary>
    /// UpdatePlayer sets this to the slot holding the reference player, and the next call checks it
    /// to decide whether all slots must be cleared first.
    /// </summary>
    [HideInInspector]
    public WZPlayer nowFirstPlayer;//庄闲的话当前第一个玩家

    /// <summary>
    /// Header labels filled by UpdateMenue; the room-number and round labels are hidden unless
    /// roomType is 1.
    /// </summary>
    public Text fanghaotxet;
    public Text jushutext;
    public Text moshitext;
    public Text difentext;
    public Text timetxet;

    /// <summary>
    /// Gets the board and slots ready before any server message arrives.
    /// </summary>
    void Awake()
    {
        Init();
    }

    void Init()
    {
        map.Init(this);
        foreach (var item in players)
        {
            item.Init();
        }
    }

    #region 接收
    /// <summary>
    /// Applies a full room snapshot: it copies the room fields into RoomInfo, rebuilds and re-seats
    /// the player list through ReadPlayer, and then refreshes the header labels.
    /// </summary>
    public void GetRoomInfo(JSONObject data)
    {
        WZRoomInfo info = data.DeserializeObject<WZRoomInfo>();
        RoomInfo.roomNum = info.roomNum;
        RoomInfo.maxRound = info.maxRound;
        RoomInfo.nowRound = info.nowRound;
        RoomInfo.status = info.nowState;
        RoomInfo.difen = info.difen;
        roomType = info.roomType;
        ReadPlayer(info.players);
        PlayerInfo me = RoomInfo.players.Find(go => { return go.uid == GameManager.user.uid; });
        UpdateMenue();
    }
    /// <summary>
    /// 显示接受到的玩家
    /// </summary>
    /// <param name="infos"></param>
    void ReadPlayer(List<WZPlayerInfo> infos)
    {
        // Replaces the list instead of merging, so players missing from the snapshot drop out of
        // RoomInfo.players.
        RoomInfo.players = new List<PlayerInfo>();
        for (int i = 0; i < infos.Count; i++)
        {
            PlayerInfo info = ReadOncePlayer(infos[i]);
            RoomInfo.players.Add(info);
        }
        UpdatePlayer();
    }
    /// <summary>
    /// 有玩家加入房间
    /// </summary>
    /// <param name="data"></param>
    public void ResPlayerJoin(JSONObject data)
    {
        // Adds the new player and runs the seat mapping again, so they land in the slot relative
        // to the local user.
        WZPlayerInfo info= data.DeserializeObject<WZPlayerInfo>();
        PlayerInfo plater = ReadOncePlayer(info);
        CommonController.ShowMessage("玩家 " + MyText.SetBlue(plater.nickname) + " 加入房间", 2);
        RoomInfo.players.Add(plater);
        UpdatePlayer();
    }

    /// <summary>
    /// 显示接到到的玩家
    /// </summary>
    public void UpdatePlayer()
    {
        //如果有人离开房间  重新计算排位   需要重新定位 当前第一个玩家的排位
        if (nowFirstPlayer != null && nowFirstPlayer.info.uid != GameManager.user.uid)
        {
            // Only when the local user is in the list: every slot is emptied first, so that
            // players whose relative position moved are not still shown in their old slot.
            if (RoomInfo.players.Find(go => { return go.uid == GameManager.user.uid; }) != null)
            {
                foreach (var item in players)//关闭所有在线玩家
                {
                    item.SetPlayer(null);
                    item.UpdatePlayer();
                }
            }
        }

        int playerCount = players.Count;
        PlayerInfo me = RoomInfo.players.Find(go => { return go.uid == GameManager.user.uid; });
        if (me == null)//未找到自己
        {
            // Fallback when the local user is not listed: the first listed player whose seatNo
            // exceeds -1 becomes the reference seat.
            int maxSeat = -1;
            foreach (var item in RoomInfo.players)
            {
                if (item.seatNo > maxSeat)
                {
                    me = item;
                    break;
                }
            }
        }
        // With an empty player list, every slot stays as it was.
        if (me == null) return;
        int mySeat = me.seatNo;

        // Rotates server seats so the reference player maps to local index 0 and the others follow
        // in seat order, wrapping around. With 4 slots and mySeat 2, seat 3 gives 1, seat 0 gives
        // 4 - (2 - 0) = 2, and seat 1 gives 3.
        foreach (var player in RoomInfo.players)
        {
            int index = 0;
            if (player.seatNo >= mySeat)
            {
                index = player.seatNo - mySeat;
            }
            else
            {
                index = playerCount - (mySeat - player.seatNo);
            }
            // A seat number outside the slot range makes FindPlayerByLocalIndex log an error and
            // return null.
            FindPlayerByLocalIndex(index).SetPlayer(player);
        }
        nowFirstPlayer = FindPlayerByID(me.uid);
        foreach (var item in players)
        {
            item.UpdatePlayer();
        }

        if (RoomInfo.status == 0)
        {
            PlayerInfo self = RoomInfo.players.Find(go => { return go.uid == GameManager.user.uid; });
        }
    }
    /// <summary>
    /// 玩家进入准备后的显示
    /// </summary>
    /// <param name="data"></param>
    public void PlayerReady(JSONObject data)
    {
        PlayerReadyInfo info = data.DeserializeObject<PlayerReadyInfo>();
        // Assumes info.uid already sits in a slot; FindPlayerByID returns null otherwise.
        FindPlayerByID(info.uid).SetReady(info.isReady);
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="data"></param>
    public void ResStart(JSONObject data)
    {
        // Clears the board and the state of every slot before the new game's data is applied.
        Init();
        WZStartInfo wzStartInfo = data.DeserializeObject<WZStartInfo>();
        //刷新界面
        foreach (var item in wzStartInfo.uidheipaiType)
        {
            // Each uid in uidheipaiType gets its colour value stored on its slot, and the same
            // value is passed to that slot's itemPos.SetNum.
            FindPlayerByID(item.Key).heibaitype = item.Value;
            FindPlayerByID(item.Key).itemPos.SetNum(item.Value);
        }
    }
    /// <summary>
    /// 收到提示到你出牌
    /// </summary>
    /// <param name="data"></param>
    public void ResNeedPlay(JSONObject data)
    {
        WZNeedChupaiInfo info = data.DeserializeObject<WZNeedChupaiInfo>();
        // Passes the turn prompt to whichever slot holds info.uid, whether that is the local user
        // or another player.
        FindPlayerByID(info.uid).NeedPlay(info);
    }
    /// <summary>
    /// 收到玩家出牌
    /// </summary>
    /// <param name="data"></param>
    public void ResPlayerPlay(JSONObject data)
    {
        WZPlayInfo info = data.DeserializeObject<WZPlayInfo>();
        // Places the piece and moves the last-move marker through WZMap.SetNum, then the mover's
        // slot handles the move.
        map.SetNum(info.posInfo);
        FindPlayerByID(info.uid).ResPlay(info);
    } 
    #endregion

    #region 查找
    /// <summary>
    /// 通过ID号查找玩家
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public WZPlayer FindPlayerByID(long uid)
    {
        // Returns null when no slot's info carries this uid.
        return players.Find(go => { return go.info.uid == uid; });
    }
    /// <summary>
    /// 通过座位号查找玩家
    /// </summary>
    /// <param name="seat"></param>
    /// <returns></returns>
    public WZPlayer FindPlayerBySeat(int seat)
    {
        // Logs an error and returns null when no slot sits at this seat.
        WZPlayer player = players.Find(go => { return go.info.seatNo == seat; });
        if (player == null) Debug.LogError("player  为空   座位号 " + seat);
        return player;
    }
    /// <summary>
    /// 通过实际位置查找玩家
    /// </summary>
    /// <param name="localIndex"></param>
    /// <returns></returns>
    public WZPlayer FindPlayerByLocalIndex(int localIndex)
    {
        WZPlayer player = players.Find(go => { return go.localIndex == localIndex; });
        if (player == null) Debug.LogError("player  为空   本地座位号 " + localIndex);
        return player;
    }
    #endregion

    void UpdateMenue()
    {
        fanghaotxet.gameObject.SetActive(roomType == 1);
        fanghaotxet.text = "房号：" + RoomInfo.roomNum;
        jushutext.gameObject.SetActive(roomType == 1);
        jushutext.text = "局数：" + RoomInfo.nowRound + "/" + RoomInfo.maxRound;
        difentext.text = "底分：" + RoomInfo.difen;
        // Any other roomType leaves the mode label unchanged.
        if (roomType == 0) moshitext.text = "金币场";
        if (roomType == 1) moshitext.text = "好友场";
        if (roomType == 2) moshitext.text = "红包场";
    }
    PlayerInfo ReadOncePlayer(WZPlayerInfo info)
    {
        // Maps the wire model to the shared PlayerInfo, taking nickName, seatNum and iszidonging
        // under new names and casting tempScore to int.
        return new PlayerInfo()
        {
            uid = info.uid,
            ingot = info.ingot,
            gold = info.gold,
            headUrl = info.headUrl,
            isReady = info.isReady,
            isOnline = info.isOnline,
            isHouseOwner = info.isHouseOwner,
            nickname = info.nickName,
            seatNo = info.seatNum,
            iszidong = info.iszidonging,
            tempScore = (int)info.tempScore
        };
    }
    #region 返回结果
    /// <summary>
    /// 显示单局结果
    /// </summary>
    /// <param name="data"></param>
    public void ResSingleResult(JSONObject data)
    {
        WZSingleResultInfo info = data.DeserializeObject<WZSingleResultInfo>();
        // Only the local user's result is judged: a positive tempScore shows the win message, and
        // zero or a negative score shows the loss message.
        WZPlayerInfo info1 = info.players.Find(go => { return go.uid == GameManager.user.uid; });
        if (info1.tempScore > 0)
        {
            CommonController.ShowMessage("恭喜您赢得了本局胜利", 2);
        }
        else
        {
            CommonController.ShowMessage("您输啦!", 2);
        }
    }
    /// <summary>
    /// 显示总结算
    /// </summary>
    /// <param name="data"></param>
    public void ResAllResult(JSONObject data)
    {
        WZAllResultInfo info = data.DeserializeObject<WZAllResultInfo>();
        WZPlayerInfo info1 = info.players.Find(go => { return go.uid == GameManager.user.uid; });
        // Leaves for the hall first; the message then reports the local user's allScore.
        WindowsManager.ToHall();//房间已结束
        CommonController.ShowMessage("总结算：" + info1.allScore, 2);
    }
    #endregion
    /// <summary>
    /// 返回离线或者在线状态
    /// </summary>
    /// <param name="data"></param>
    public void ResPlayerDissonline(JSONObject data)
    {
        DissOnlineInfo info = data.DeserializeObject<DissOnlineInfo>();
        // Updates the online indicator of the slot holding info.uid.
        FindPlayerByID(info.uid).SetOnline(info.isOnline);
    }


    #region 离开房间&&解散房间
    public void ResLeaveRoom(JSONObject data) {
        // type 0 means nickName dissolved the room and type 1 means a player left; any other value
        // does nothing.
        int type = data.GetInt("type");
        string nickName = data.GetString("nickName");
        if (type == 0) {//房间解散
            WindowsManager.ToHall();
            CommonController.ShowMessage("房间已被" + MyText.SetBlue(nickName) + "解散", 2);
        } else if (type == 1) {//玩家离开房间
            if (data.GetInt("uid") == GameManager.user.uid) {//自己  离开
                WindowsManager.ToHall();
                CommonController.ShowMessage("您已离开房间", 2);
            } else {//其他玩家  离开
                // Another player left: their entry is removed from RoomInfo.players, their slot is
                // emptied, and UpdatePlayer re-seats the remaining players around the local user.
                PlayerInfo info = RoomInfo.players.Find(go => {
                    return go.uid == data.GetInt("uid");
                });
                RoomInfo.players.Remove(info);
                WZPlayer player1 = FindPlayerByID(info.uid);
                player1.SetPlayer(null);
                player1.UpdatePlayer();
                UpdatePlayer();
                CommonController.ShowMessage(MyText.SetBlue(nickName) + "已离开房间", 2);
            }
        }
    }
    public void DissolveRoom(JSONObject data) {
        // Opens the dissolve window and passes it the raw message to display.
        ApplyDissolveController.ShowView();
        ApplyDissolveController.UI.UpdatePlayer(data);
        DissolveInfo dissolveInfo = data.DeserializeObject<DissolveInfo>();
    }
    #endregion

    #region 请求
    public void ReqDissolve()
    {
        // Asks for confirmation; on confirm, SureApply sends the request with apply set to 1.
        CommonController.ShowPopUp("是否申请解散房间？", SureApply);
    }
    public void SureApply()
    {
        ApplyJiesan(1);
    }
    /// <summary>
    /// 申请解散房间
    /// </summary>
    public void ApplyJiesan(int agree)
    {
        if (RoomInfo.status == 0)
        {
            CommonController.ShowMessage("牌局未开始，无需申请解散，若要退出，请点击退出房间或解散房间", 2);
        }
        // The request carries the game type, the room number and the agree value as apply.
        JSONObject data = new JSONObject();
        data.AddField("gameType", RoomInfo.type);
        data.AddField("roomNum", RoomInfo.roomNum);
        data.AddField("apply", agree);
        MyClient.ins.Send(MsgEnum.ApplyDissolveRoom, data);
    }
    #endregion
}
