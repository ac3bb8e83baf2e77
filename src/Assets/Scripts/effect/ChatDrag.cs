/*
 * Makes this object a drag handle for its parent: Start stores the handle's offset from the
 * parent, and each drag event puts the handle at the pointer and the parent at the pointer minus
 * that offset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChatDrag : MonoBehaviour, IDragHandler, IEndDragHandler
{
    Vector3 disv3;
    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        transform.position = eventData.position;
        transform.parent.position = transform.position - disv3;
    }

    void Start()
    {
        disv3 = transform.position - transform.parent.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
        transform.parent.position = transform.position - disv3;
    }
}
