/// <summary>
/// Four sizes with implicit values 0 to 3; xiao is the zero default.
/// </summary>
public enum EnemySize
{
  xiao,
  zhong,
  da,
  boss,
}
