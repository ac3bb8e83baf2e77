/*
 * Maps a game type, given as the enum or as its raw integer, to a fixed Chinese display label. The
 * int overload only casts and delegates to the enum overload. A value that matches no case logs a
 * debug message and returns gN as initialized, never null.
 */
using UnityEngine;

public class GameTypeGetName
{
    public static string GetName(int gameType)
    {
        // The cast does not check that the integer is a defined GameType, so an undefined value
        // falls through to the default branch.
        return GetName((GameType)gameType);
    }
    public static string GetName(GameType gameType)
    {
        string gN = "";
        switch (gameType)
        {
            case GameType.pk:
                gN = "智赛场";
                break;
            case GameType.sd:
                gN = "数独";
                break;
            case GameType.hrd:
                gN = "华容道";
                break;
            case GameType.hhc:
                gN = "你画我猜";
                break;
            case GameType.cg:
                gN = "闯关";
                break;
            case GameType.kw:
                gN = "单词王";
                break;
            case GameType.gt:
                gN = "成长树";
                break;
            case GameType.hb:
                gN = "红包";
                break;
            case GameType.club:
                gN = "俱乐部";
                break;
            default:
                Debug.Log("未知游戏");
                break;
        }
        return gN;
    }
}
