/*
 * Forwards EventSystem pointer events on this object (enter, exit, down, up, drag) to delegates
 * set by other code. Each event has two slots: a parameterless CallBack and a
 * CallBackPointerEventData that receives the event data. When both are set, the parameterless one
 * runs first. Unset slots are skipped, so callers fill in only the events they need. Events arrive
 * only when a raycaster hits this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 给Image组件添加事件
/// </summary>
public class EventSprite : MonoBehaviour, IPointerEnterHandler,  IPointerDownHandler, IPointerUpHandler,IPointerExitHandler,IDragHandler   
{
    /// <summary>
    /// 相应所有拖拽事件，对鼠标抬起鼠标按下鼠标移出鼠标移入均有响应，只添加一个脚本就可以
    /// </summary>
    /// <param name="eventData"></param>
    // 一般使用下面的方式即可
    public CallBack drag;           
    public CallBack down;
    public CallBack enter;
    public CallBack exit;
    public CallBack up;

    // 提供需要更具体的信息可以使用下面的方式，更具体的信息：当触发事件时的鼠标位置等信息
    public CallBackPointerEventData drage;
    public CallBackPointerEventData downe;
    public CallBackPointerEventData entere;
    public CallBackPointerEventData exite;
    public CallBackPointerEventData upe;


    /// <summary>
    /// Called repeatedly as the pointer moves during a drag that began on this object.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (drag != null)
        {
            drag();
        }
        if (drage != null)
        {
            drage(eventData);
        }
    }

    /// <summary>
    /// 相应鼠标按下事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (down != null)
        {
            down();
        }
        if (downe != null)
        {
            downe(eventData);
        }
    }

    /// <summary>
    /// 相应鼠标移入事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (enter != null)
        {
            enter();
        }
        if (entere != null)
        {
            entere(eventData);
        }
    }

    /// <summary>
    /// 相应鼠标移出事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (exit != null)
        {
            exit();
        }
        if (exite != null)
        {
            exite(eventData);
        }
    }

    /// <summary>
    /// 相应鼠标抬起事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // Sent to the object that got the matching down, even if the pointer has since left it.
        if (up != null)
        {
            up();
        }
        if (upe != null)
        {
            upe(eventData);
        }
    }
}
