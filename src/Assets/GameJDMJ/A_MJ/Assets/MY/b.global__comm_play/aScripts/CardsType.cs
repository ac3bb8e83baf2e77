/// <summary>
/// Fourteen named values numbered 1 through 14, so a default CardsType of 0 matches no name.
/// </summary>
public enum CardsType
{
  danzhang = 1,
  duizi = 2,
  santiao = 3,
  zhadan = 4,
  lianpai = 5,
  liandui = 6,
  sandaiyi = 7,
  sandaier = 8,
  feiji = 9,
  wangza = 10, // 0x0000000A
  feijidaiyi = 11, // 0x0000000B
  feijidaier = 12, // 0x0000000C
  sidaier = 13, // 0x0000000D
  sidaierdui = 14, // 0x0000000E
}
