//奖励类型（PrizeInfo.type）
public enum PrizeType
{
  /// <summary>
  /// Value 1 has no name, so casting 1 yields an unnamed PrizeType.
  /// </summary>
  Money = 0,
  YuanBao = 2,
  RedBag = 3,
}
