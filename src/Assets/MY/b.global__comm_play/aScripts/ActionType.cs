/// <summary>
/// Names seven action kinds as enum values, numbered zero to six in declaration order.
/// </summary>
public enum ActionType
{
  gengpai,
  bugengpai,
  buyao,
  chupai,
  tishi,
  zhijiekaishi,
  yaobuqi,
}
