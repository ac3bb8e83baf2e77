//玩家进入/离开通知（PlayerJoinOrLeaveNotice.type）
public enum EnterOrLeave
{
  /// <summary>
  /// Explicit values let an integer type value cast straight to this enum.
  /// </summary>
  离开 = 0,
  进入 = 1,
}
