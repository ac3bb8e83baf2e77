/// <summary>
/// Names three mark values, numbered zero to two in declaration order.
/// </summary>
public enum Mark
{
  all,
  ch,
  shz,
}
