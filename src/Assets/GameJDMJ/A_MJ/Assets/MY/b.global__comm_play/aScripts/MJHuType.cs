/// <summary>
/// Seven values numbered 0 to 6; none is the zero default.
/// </summary>
public enum MJHuType
{
  none,
  pengpenghu,
  qingyishe,
  fengyishe,
  jiangyishe,
  longqidui,
  tianhu,
}
