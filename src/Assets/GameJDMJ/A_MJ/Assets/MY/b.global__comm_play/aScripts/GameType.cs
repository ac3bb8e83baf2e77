/// <summary>
/// Several names share one value (for example DDZ and JJDDZ, MJ and stock), so a switch can have
/// only one case per value, and ToString on a shared value may return any of its names.
/// </summary>
public enum GameType
{
  none = -1,
  hall = 0,
  ch = 1,
  nn = 2,
  shz = 3,
  jh = 4,
  pdk = 5,
  dz = 6,
  stock = 7,
  scmj = 8,
  fish = 9,
  tower = 10, // 0x0000000A
  ppc = 11, // 0x0000000B
  gzch = 12, // 0x0000000C
  le = 21, // 0x00000015
  pk = 22, // 0x00000016
  sd = 23, // 0x00000017
  hrd = 24, // 0x00000018
  xxl = 25, // 0x00000019
  hrt = 26, // 0x0000001A
  hhc = 27, // 0x0000001B
  cg = 28, // 0x0000001C
  kw = 29, // 0x0000001D
  gt = 30, // 0x0000001E
  sw = 31, // 0x0000001F
  ca = 32, // 0x00000020
  pf = 33, // 0x00000021
  wz = 50, // 0x00000032
  group = 98, // 0x00000062
  hb = 99, // 0x00000063
  club = 100, // 0x00000064
  agent = 101, // 0x00000065
  train = 102, // 0x00000066
  // 大写名字：房间类型（RoomInfo.type / gameType，与 WindowsManager.HallToXxx 相同）
  Hall = 0,
  CheHang = 1,
  NIUNIU = 2,
  PDK = 5,
  DDZ = 6,
  JJDDZ = 6,
  GushGame = 7,
  MJ = 7, // ShopUI 中 MJ 分支操作 StockGameController
  SCMJ = 8,
  Fish = 9,
  PPC = 11,
  GZCH = 12,
  Wang_Zha = 50,
  Red = 99,
  // 红包排行类型（RedRankUI 页签顺序）
  Gold = 0,
  Ingot = 1,
  Free = 2,
}
