/*
 * Declares a callback type that receives a Unity PointerEventData and returns nothing.
 */
using UnityEngine.EventSystems;

public delegate void CallBackPointerEventData(PointerEventData v2);
