/*
 * Tracks one room, keeping seats in two views: seatUser maps seat number to player, and players is
 * a flat list. ToList and ToDir copy one view into the other, so after changing either view a
 * caller must sync before reading the other. Seat numbers run 0 through 5.
 */
using System.Collections.Generic;

public class GameGroupInfo
{
    /// <summary>
    /// 1 准备
    /// 2 游戏中
    /// 3 等待房主取消
    /// 4 房主取消了，等待其余玩家反映
    /// </summary>
    public int code = 1;
    /// <summary>
    /// 第一个添加的为房主
    /// </summary>
    internal Dictionary<int,PlayerBaseInfo> seatUser = new Dictionary<int, PlayerBaseInfo>();
    public List<PlayerBaseInfo> players = new List<PlayerBaseInfo>();
    /// <summary>
    /// 被邀请过的uid
    /// </summary>
    public List<long> haveInvokeUIDS = new List<long>();
    public List<long> uids = new List<long>();
    public int gameType;
    public int targetGameType;
    public long houseOwner;
    public long roomNum;
    public int nowState;
    public string title;

    public void ToList()
    {
        // Clearing first stops repeated calls from adding the same players twice.
        players.Clear();
        foreach (var player in seatUser)
        {
            players.Add(player.Value);
        }
    }

    public void ToDir()
    {
        foreach (var player in players)
        {
            // The indexer overwrites any player already in that seat, and seats absent from
            // players are left in seatUser.
            seatUser[player.seatNum] = player;
        }
    }

    /// <summary>
    /// -1 沒有座位了
    /// </summary>
    /// <returns></returns>
    public int GetNextSeatNum()
    {
        // Returns the lowest free seat. Example: with seats 0 and 2 taken it returns 1, and with
        // all six taken it returns -1.
        for (int i = 0; i < 6; i++)
        {
            if (!seatUser.ContainsKey(i))
            {
                return i;
            }
        }
        return -1;
    }
}

public class GropuBeInvoke
{
    public long uid;
    public long roomNum;
}
