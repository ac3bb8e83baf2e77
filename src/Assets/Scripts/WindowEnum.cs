/*
 * Holds the string keys that name every UI window. WindowsManager uses a value both as its cache
 * key and, taking the part before the first '.', as a prefab path: it loads "Windows/" plus that
 * path from Resources when useLocal is set, or passes the value to UpdateAsset otherwise. A
 * segment before '/' selects a subfolder, so "Hall/ShopUI" loads "Windows/Hall/ShopUI". No value
 * here contains a '.', so the whole string is always the path.
 */
using UnityEngine;

public class WindowEnum {
    /// <summary>
    /// Values sharing a prefix such as "Hall/" resolve to prefabs in the same subfolder, here
    /// "Windows/Hall/ActivityUI".
    /// </summary>
    public const string ActivityUI = "Hall/ActivityUI";

    public const string AdvertiseUI = "AdvertiseUI";

    /// <summary>
    /// Each value is used verbatim as both key and path, so the prefab must carry exactly this
    /// spelling.
    /// </summary>
    public const string AgreeUI = "agreeui";

    public const string AndroidUpdateUI = "AndroidUpdateUI";

    public const string ApplyDissolveRoomUI = "ApplyDissolveRoomUI";

    public const string ApplyDissolveUI = "ApplyDissolveUI";

    public const string BindUI = "Hall/BindUI";

    public const string BankUI = "BankUI";

    public const string BRNNUI = "BRNNUI";

    public const string BackUI = "BackUI";

    /// <summary>
    /// The "Ch/" entries, like the other per-game groups below, keep one game's scenario, game and
    /// result windows together in one folder.
    /// </summary>
    public const string ChehangResultUI = "Ch/ChehangResultUI";

    public const string CHGameUI = "Ch/CHGameUI";

    public const string CHScenarioSelectionUI = "Ch/CHScenarioSelectionUI";

    public const string CreateUI = "Hall/CreateUI";

    public const string ClubUI = "Hall/ClubUI";

    public const string ClubCreateOrJoinUI = "Hall/ClubCreateOrJoinUI";

    /// <summary>
    /// CloseAll never destroys the window stored under this key; it only deactivates it, while
    /// HideAll hides it like any other.
    /// </summary>
    public const string commonui = "commonui";

    public const string ChatUI = "ChatUI";

    public const string CZFLUI = "Hall/CZFLUI";

    public const string DialUI = "DialUI";

    /// <summary>
    /// The "Dz/" group holds scenario selection, scene, rule, gold-room join, game and both result
    /// windows.
    /// </summary>
    public const string DZScenarioSelectionUI = "Dz/DZScenarioSelectionUI";
    public const string DZSceneUI = "Dz/DZSceneUI";
    public const string DZSceneRuleUI = "Dz/DZSceneRuleUI";
    public const string DZGoldRoomJoinUI = "Dz/DZGoldRoomJoinUI";

    public const string DZGameUI = "Dz/DZGameUI";

    public const string DZSingleResultUI = "Dz/DZSingleResultUI";

    public const string DZAllResultUI = "Dz/DZAllResultUI";

    public const string EmailUI = "Hall/EmailUI";

    public const string FishGameUI = "Fish/FishGameUI";

    public const string FreeGoldUI = "Hall/FreeGoldUI";

    public const string FirstAwardUI = "Hall/FirstAwardUI";

    public const string GetFirstLogPrizeUI = "GetFirstLogPrizeUI";

    public const string GetPrizeUI = "GetPrizeUI";

    public const string GpsUI = "GpsUI";

    public const string GzchGameUI = "Gzch/GzchGameUI";

    /// <summary>
    /// This is the key ToHall ends on, through HallController, unless a pending room join is sent
    /// instead.
    /// </summary>
    public const string HallUI = "Hall/HallUI";

    public const string HelpUI = "HelpUI";

    public const string JHGameUI = "Jh/JHGameUI";

    public const string JoinUI = "Hall/JoinUI";

    public const string KefuUI = "Hall/KefuUI";

    public const string LogUI = "LogUI";

    /// <summary>
    /// These three are static fields rather than constants, so code can reassign them at runtime; a
    /// reassignment changes which prefab and cache key later opens use, and they cannot serve as
    /// switch case labels or attribute arguments.
    /// </summary>
    public static string mjallresultui = "mjallresultui";

    public static string mjsingleresultui = "mjsingleresultui";

    public static string mjgameui = "mjgameui";

    /// <summary>
    /// The "Nn/" group mirrors the Dz layout: game, gold-room join, per-round and overall result
    /// windows.
    /// </summary>
    public const string NNAllResultUI = "Nn/NNAllResultUI";

    public const string NNGameUI = "Nn/NNGameUI";
    public const string NNGoldRoomJoinUI = "Nn/NNGoldRoomJoinUI";

    public const string NNSingleResultUI = "Nn/NNSingleResultUI";

    public const string NNScenarioSelectionUI = "Nn/NNScenarioSelectionUI";

    /// <summary>
    /// The "Pdk/" group follows the same layout as the "Nn/" group.
    /// </summary>
    public const string PDKScenarioSelectionUI = "Pdk/PDKScenarioSelectionUI";
    public const string PDKGoldRoomJoinUI = "Pdk/PDKGoldRoomJoinUI";

    public const string PDKGameUI = "Pdk/PDKGameUI";

    public const string PDKSingleResultUI = "Pdk/PDKSingleResultUI";

    public const string PDKAllResultUI = "Pdk/PDKAllResultUI";



    public const string PhoneLogUI = "PhoneLogUI";

    public const string PlayCountTaskUI = "PlayCountTaskUI";

    public const string PlayerSpeakUI = "PlayerSpeakUI";

    public const string PlayerUI = "PlayerUI";

    public const string PlayMethodUI = "PlayMethodUI";

    public const string PpcGameUI = "Ppc/PpcGameUI";

    public const string PpcResultUI = "Ppc/PpcResultUI";

    public const string quiteui = "quiteui";

    public const string RankTreasureUI = "Hall/RankTreasureUI";
    public const string rankui = "rankui";

    public const string RedChipUI = "RedChipUI";

    public const string RedRankUI = "Red/RedRankUI";

    public const string SetUI = "SetUI";

    public const string shareui = "Hall/shareui";

    public const string ShopUI = "Hall/ShopUI";

    public const string ShopPlayerUI = "Hall/ShopPlayerUI";

    public const string ShopBuyRecordUI = "Hall/ShopBuyRecordUI";

    /// <summary>
    /// The "Shz/" group adds a bet-size window and a second game window alongside scenario
    /// selection and results.
    /// </summary>
    public const string SHZScenarioSelectionUI = "Shz/SHZScenarioSelectionUI";

    public const string SHZGameUI = "Shz/SHZGameUI";

    public const string SHZResultUI = "Shz/SHZResultUI";

    public const string SHZXMLGameUI = "Shz/SHZXMLGameUI";

    public const string SHZBetSizeUI = "Shz/SHZBetSizeUI";

    public const string SignUI = "Hall/SignUI";

    public const string RedSnatchUI = "Red/RedSnatchUI";

    /// <summary>
    /// StockToHall opens the stock scenario selection window rather than the hall.
    /// </summary>
    public const string StockCustomsUI = "Stock/StockCustomsUI";
    public const string StockGameUI = "Stock/StockGameUI";
    public const string StockRankUI = "Stock/StockRankUI";
    public const string StockScenarioSelectionUI = "Stock/StockScenarioSelectionUI";
    public const string StockSingleResultUI = "Stock/StockSingleResultUI";

    public const string systemnoticeui = "systemnoticeui";

    public const string TaskUI = "Hall/TaskUI";

    public const string userInfoui = "userInfoui";

    public const string webui = "webui";

    public const string wenxinnoticeui = "wenxinnoticeui";

    public const string WZGameUI = "Wz/WZGameUI";

    public const string zhanjiui = "Hall/zhanjiui";

}
