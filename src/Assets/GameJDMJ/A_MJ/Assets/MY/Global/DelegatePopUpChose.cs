/// <summary>
/// Parameterless void callback type, separate from CallBack despite the same signature.
/// </summary>
public delegate void DelegatePopUpChose();
