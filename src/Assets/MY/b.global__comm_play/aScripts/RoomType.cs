//房间类型（RoomInfo.roomType）
public enum RoomType
{
  /// <summary>
  /// Explicit values 0 to 3 allow direct casts from integer room types.
  /// </summary>
  Gold = 0,
  Card = 1,
  Ingot = 2,
  DZ = 3,
}
