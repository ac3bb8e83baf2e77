/// <summary>
/// Six states with implicit values 0 to 5; waiting is the zero default.
/// </summary>
public enum MJState
{
  waiting,
  dingque,
  playIng,
  singleResult,
  dissolving,
  dissolved,
}
