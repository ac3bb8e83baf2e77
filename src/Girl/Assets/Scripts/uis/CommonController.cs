/*
 * Keeps one shared CommonUI overlay, loaded from the "CommonUI" resource the first time it is
 * needed and parented to GameManager.ins. The message, swap, log, URL and popup helpers each call
 * ShowView first, so UI exists before they forward to it. ShowEffert and HideView run scale and
 * fade coroutines on that overlay, so ShowView must have run before them. Notices and broadcasts
 * are queued in MyQueue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class CommonController : MonoBehaviour
{

    public static CommonUI UI;
    public static CommonController instance;
    public static void ShowView()
    {

        // The overlay is created only once. Later calls just reactivate it and move it to the last
        // sibling, so it draws above the other children.
        if (UI == null)
        {
         
            GameObject commonUI = Instantiate(Resources.Load<GameObject>("CommonUI"));
            commonUI.transform.SetParent(GameManager.ins.transform);
            commonUI.transform.localScale = Vector3.one;
            commonUI.transform.localPosition = Vector3.zero;
            UI = commonUI.GetComponent<CommonUI>();
         
        }
        UI.gameObject.SetActive(true);
        UI.transform.SetAsLastSibling();

    }

    public static void CloseView()
    {
      
    }

    //显示组件的效果
    public static void ShowEffert(WindowBase wind)
    {
   
            // Starts the coroutine on the overlay's MonoBehaviour, because this static class has
            // no instance to run it on.
            UI.StartCoroutine(ChangeUp(wind.transform));

    }

    //组件弹出效果
    static IEnumerator ChangeUp(Transform transform)
    {
        Transform bg = transform.Find("bg");
        float changeNum = 0.2f;
        // The window must already have a CanvasGroup here, unlike in Change, which adds one.
        CanvasGroup group = transform.GetComponent<CanvasGroup>();
        group.alpha = changeNum;
        // With screenScale.y equal to 1, the scale rises 0.3, 0.4 and so on in 0.1 steps per fixed
        // update until it passes 1, with alpha up 0.08 each step. A window that already starts
        // above 1 skips the loop.
        while (transform.localScale.y <= 1)
        {
            changeNum += 0.1f;
            transform.localScale = new Vector2(changeNum * GameManager.screenScale.x, changeNum * GameManager.screenScale.y);
            group.alpha = group.alpha + 0.08f;
            yield return new WaitForFixedUpdate();
        }
        group.alpha = 1;
        if (bg!=null)
        {
            bg.gameObject.SetActive(true);
        }

        // The final scale is set exactly to screenScale, whatever the loop overshot.
        transform.localScale = GameManager.screenScale;
        
    }

    //隐藏组件的效果
    public static void HideView(WindowBase wind)
    {
        UI.StartCoroutine(Change(wind.transform));

    }

    //组件缩小效果
    static IEnumerator Change(Transform transform)
    {
        float changeNum = 1;
        CanvasGroup group = transform.GetComponent<CanvasGroup>();

        if (group == null)
        {
            group = transform.gameObject.AddComponent<CanvasGroup>();
        }


        // The null checks allow for the window being destroyed while this runs. With screenScale.y
        // equal to 1, the scale grows by 0.01 a step for about eleven steps while alpha falls by
        // 0.08 each step.
        while (transform != null && transform.localScale.y <= 1.1f)
        {
            changeNum += 0.01f;
            transform.localScale = new Vector2(changeNum * GameManager.screenScale.x, changeNum * GameManager.screenScale.y);
            group.alpha = group.alpha - 0.08f;
            yield return new WaitForFixedUpdate();
        }

        if(transform != null) {
            // Alpha and scale are restored after the object is deactivated, so the next show
            // starts from full size and full opacity.
            group.alpha = 1;
            transform.gameObject.SetActive(false);
            transform.localScale = GameManager.screenScale;
        }
       

    }


    public static void ShowMessage(string msg, float time = 2f)
    {
        ShowView();
        UI.ShowMessage(msg, time);
    }

    public static void Swanp(int x, Vector3 pos)
    {
        ShowView();

        UI.Swanp(x, pos);
    }
    public static void ShowLog(bool show = true, bool allways = false)
    {
        ShowView();
        UI.ShowLog(show, allways);
    }
    public static void ShowUrl(string url)
    {
        ShowView();
        UI.ShowUrl(url);
    }

    public static void ShowPopUp(string str, DelegatePopUpChose sure, DelegatePopUpChose close = null)
    {
        ShowView();
        // Hides the log before the popup is shown.
        CommonController.ShowLog(false,false);
        UI.ShowPopUp(str, sure, close);
    }

    public static void ShowPopNotice(string str)
    {
        ShowView();
        CommonController.ShowLog(false, false);
        UI.ShowPopNotice(str);
    }

    public static void GetGlobalNotice (string str)
    {
        MyQueue.golbalNotice.Enqueue(str);
    }

    public static void GetBroad (JSONObject data) {
        // Only content is queued. The whole JSON object goes to the CHChatUI instance when one
        // exists.
        SpeakInfo info = data.DeserializeObject<SpeakInfo>();

        string name = info.nickName;
        string content = info.content;
        int gameType = info.gameType;

        if (CHChatUI.ins != null) {
            CHChatUI.ins.AddSpeakInfo(data);
        }

        MyQueue.broads.Enqueue (content);

    }

    public static void AddOnClickListener<T>(Button b, UnityEngine.Events.UnityAction<T> action, T para) {
      // A null action adds no listener. Otherwise para is captured once, at registration, and
      // passed on every click.
      if (action!=null)
        {
           b.onClick.AddListener(delegate {
                action(para);
            });
        }
    }
}



/// <summary>
/// Static string queues that GetGlobalNotice and GetBroad fill.
/// </summary>
public class MyQueue {
    public static System.Collections.Generic.Queue<string> golbalNotice = new System.Collections.Generic.Queue<string>();
    public static System.Collections.Generic.Queue<string> broads = new System.Collections.Generic.Queue<string>();
}
