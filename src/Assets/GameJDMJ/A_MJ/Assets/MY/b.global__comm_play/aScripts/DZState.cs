/// <summary>
/// Five states with implicit values 0 to 4; waiting is the zero default.
/// </summary>
public enum DZState
{
  waiting,
  jiaofen,
  playIng,
  singleResult,
  dissolving,
}
