/// <summary>
/// Declares independent enums whose members all carry explicit integers. Each value is fixed by its
/// number rather than its position, so reordering members leaves the values unchanged.
/// </summary>
public enum MusicType
{
    sound = 0,
    music = 1,
}

public enum PayType
{
    none = 0,
    wxPay = 1,
    zfbPay = 2,
    /// <summary>
    /// Values jump from 2 to 11, so 3 through 10 are unused here; a new member needs a number not
    /// already taken.
    /// </summary>
    twxsm = 11,
    tzfbsm = 12,
    twxh5 = 13,
    tzfbh5 = 14,
}

public enum PdkState
{
    waiting = 0,
    playIng = 1,
    singleResult = 2,
    dissolving = 3,
}

public enum RedStatus
{
    wait = 0,
    ready = 1,
    playing = 2,
    single = 3,
}

public enum SoundType
{
    nul = 0,
    click1 = 1,
    click2 = 2,
    click3 = 3,
    click4 = 4,
}

public enum StockDataTYpe
{
    jy = 0,
    macd = 1,
    kdj = 2,
    rsi = 3,
}

public enum StockPlayerState
{
    gw = 0,
    cy = 1,
}

public enum StockState
{
    /// <summary>
    /// Shares names and the numbers 0 to 3 with PdkState and adds dissolved as 4, but the two types
    /// are still distinct.
    /// </summary>
    waiting = 0,
    playIng = 1,
    singleResult = 2,
    dissolving = 3,
    dissolved = 4,
}

public enum TaskEnum
{
    log = 0,
    sign = 1,
    share = 2,
    qianghongbao = 9,
    goldTask = 10,
    cardTask = 11,
    ingotTask = 12,
    redChipTask = 13,
    play1 = 51,
    play2 = 52,
    play3 = 53,
    play4 = 54,
    play5 = 55,
    play6 = 56,
    zhuan1 = 61,
    zhuan2 = 62,
    zhuan3 = 63,
    zhuan4 = 64,
    zhuan5 = 65,
    zhuan6 = 66,
    active1 = 91,
    active2 = 92,
    active3 = 93,
    active4 = 94,
    active5 = 95,
}

public enum ThingType
{
    dayFirst = 1011,
    daySecond = 1012,
    dayThird = 1013,
    weekFirst = 1071,
    weekSecond = 1072,
    weekThird = 1073,
}

public enum broadType
{
    normal = 0,
    prize = 1,
    notice = 2,
}
