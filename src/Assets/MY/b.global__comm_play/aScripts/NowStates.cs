//斗地主房间状态（RoomInfo.status / nowState），顺序同 DZState
public enum NowStates
{
  WaitForStart = 0,
  FaPai = 1,
  InConfrontation = 2,
  DacuEnd = 3,
}
