/*
 * A clickable UI element that shows or hides a target object and tints an Image while it is
 * hovered or pressed. Toggles with index "0" act alone and flip on each click. Toggles with any
 * other index register with MyToggleManager in Awake, and clicking one turns the others of that
 * index off and itself on, like a radio group. After each click onChoose fires if the toggle ended
 * up on, and then onClick fires. The manager's lists are the shared state: a toggle joins them in
 * Awake and leaves them in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// 该toggle自带颜色改变
/// 需要加上image组件，颜色为白色（and颜色改变需定义一个Image_Color组件对象在子节点）
/// </summary>
public class MyToggle : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler,IPointerUpHandler
{
    /// <summary>
    /// When false, clicks do nothing and pointer events only reset the tint to normalColor.
    /// </summary>
    public bool interactable = true;
    public Image imgColor;
    public bool isOn ;
    public Color normalColor = new Color(1.000f, 1.000f, 1.000f, 1.000f);
    public Color highColor = new Color(0.961f, 0.961f, 0.961f, 1.000f);
    public Color pressColor = new Color(0.784f, 0.784f, 0.784f, 1.000f);
    public Color disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.5f);
    public GameObject target;
    /// <summary>
    /// Group key, where "0" means no group. It is read in Awake for registration, so a later change
    /// does not move the toggle to another group, while OnDestroy removes the toggle under its
    /// current value.
    /// </summary>
    public string index = "0";

    public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();

    public UnityEngine.Events.UnityEvent onChoose = new UnityEngine.Events.UnityEvent();


    /// <summary>
    /// Records whether the pointer is over the toggle, so that pointer up can return to the hover
    /// tint or the normal one.
    /// </summary>
    private bool enter;

    void Awake()
    {

        if (string.IsNullOrEmpty(index))
        {
            index = "0";

        }

        if (index != "0")
        {
            MyToggleManager.AddToggle(this);
        }

        

        //自动初始化
        if (target == null)
        {
            // Without an assigned target, the first child becomes the target. With no children the
            // target stays null, and clicks change only isOn and fire the events.
            if (this.transform.childCount > 0)
            {
                target = this.transform.GetChild(0).gameObject;

            }
        }
        if (imgColor == null)
        {
            imgColor = GetComponent<Image>();
            if (imgColor != null)
            {
                // The toggle's own Image is not used for tinting if it is fully transparent, so
                // such a toggle gets no hover or press colors.
                if (imgColor.color.a==0)
                {
                    imgColor = null;
                }

            }
        }

       


    }

    void OnEnable()
    {
        // Brings the target's active state in line with isOn each time the toggle is enabled.
        UpdateTarget();
    }


    public void OnClick()
    {
        // Lets code or UnityEvents run the same logic as a real click. Passing null works because
        // the handler never reads the event data.
        OnPointerClick(null);
    }

    public void NeedClick(bool need=true)
    {
        if (need)
        {
            OnClick();
        }

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }


        //同index的UI 只能同时一个生效
        //且储存在该index的list（dic）了
        if (index!="0")
        {
            // A grouped toggle only turns on from a click. Clicking one that is already on leaves
            // it on and still fires onChoose.
            isOn = true;

            if (isOn)
            {
                // Choose turns every toggle of this index off, then turns this one on, updating
                // each target.
                MyToggleManager.Choose(this);
            }
            
        }
        else
        {
            // An ungrouped toggle flips: off becomes on and shows its target, and on becomes off
            // and hides it.
            isOn = !isOn;
            UpdateTarget();
        }
        if (isOn)
        {
            onChoose.Invoke();
        }
        onClick.Invoke();
        

    }

    /// <summary>
    /// JustHide and JustShow set isOn and the target directly. They fire no events and do not turn
    /// off the other toggles of the group.
    /// </summary>
    public void JustHide(bool hide=true)
    {

        isOn = !hide;
        UpdateTarget();
        

    }

    public void JustShow(bool show = true)
    {

        isOn= show;
        UpdateTarget();
        
    }





    public void UpdateTarget()
    {
        if (target != null)
        {
            target.SetActive(isOn);
        }
    }

    void OnDestroy()
    {
        // Removal keeps the manager from holding a destroyed toggle that a later Choose would
        // touch.
        MyToggleManager.Remove(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover, press and release tints apply only when imgColor is set. A toggle that is not
        // interactable is reset to normalColor instead.
        if (imgColor==null)
        {
            return;
        }
      
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }
        enter = true;
        imgColor.color = highColor;

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (imgColor == null)
        {
            return;
        }
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }
        enter = false;
        imgColor.color = normalColor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (imgColor == null)
        {
            return;
        }
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }
        imgColor.color = pressColor;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (imgColor == null)
        {
            return;
        }
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }
        // Releasing over the toggle returns to the hover tint, and releasing elsewhere returns to
        // the normal one.
        if (enter)
        {
            imgColor.color = highColor;
        }
        else
        {
            imgColor.color = normalColor;
        }
    }


    //几个公用 接口，可以用addlination添加到

    public void AddOnClickListener<T>(UnityEngine.Events.UnityAction<T> action, T para)
    {
        // The action and para are captured in a new closure. This fixes para at the time of this
        // call, and the listener cannot later be removed by passing action to RemoveListener.
        if (action!=null)
        {
            onClick.AddListener(() => { action(para); });
        }
    }

    public void AddOnClickListener(UnityEngine.Events.UnityAction action)
    {
        if (action != null)
        {
            onClick.AddListener(() => { action(); });
        }
    }


    public void AddOnChooseListener<T>(UnityEngine.Events.UnityAction<T> action, T para)
    {
        // Uses the same wrapping as the click helpers, for listeners that should fire only when a
        // click leaves the toggle on.
        if (action != null)
        {
            onChoose.AddListener(() => { action(para); });
        }
    }



    public void AddOnChooseListener(UnityEngine.Events.UnityAction action)
    {
        if (action != null)
        {
            onChoose.AddListener(() => { action(); });
        }

    }
}
