//房间标记：Normal 为完整大厅版（Mark.all），ch/shz 版本直接进游戏没有大厅
public static class RoomMark
{
  public const Mark Normal = Mark.all;
}
