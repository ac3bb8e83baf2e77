/// <summary>
/// Type for a callback that takes one HeadRead argument and returns nothing.
/// </summary>
public delegate void CallBackT2(HeadRead hr);
