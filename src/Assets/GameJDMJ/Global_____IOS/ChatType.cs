/// <summary>
/// Three kinds with implicit values 0 to 2; str is the zero default.
/// </summary>
public enum ChatType
{
  str,
  face,
  sound,
}
