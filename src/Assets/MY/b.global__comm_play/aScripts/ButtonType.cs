//抢红包界面按钮
public enum ButtonType
{
  /// <summary>
  /// Implicit values: toRankUI is 0, toHelpUI is 1, quit is 2.
  /// </summary>
  toRankUI,
  toHelpUI,
  quit,
}
