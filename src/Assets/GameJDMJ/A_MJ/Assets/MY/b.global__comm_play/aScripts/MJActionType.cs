/// <summary>
/// Names share values here: hu, Hu and MAT_Hu are all 4, and peng and MAT_Peng are 2.
/// </summary>
public enum MJActionType
{
  chi = 1,
  peng = 2,
  gang = 3,
  hu = 4,
  guo = 5,
  dao = 9,
  biangang = 12, // 0x0000000C
  angang = 13, // 0x0000000D
  zimo = 14, // 0x0000000E
  Hu = 4,
  MAT_Hu = 4,
  MAT_Peng = 2,
}
