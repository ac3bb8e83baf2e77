/*
 * Drives a window that shows a block of text with a back button and a copy button. Awake wires the
 * back button to hide the window and the copy button to put the text on the clipboard, using a
 * different route on each platform. The other methods open a URL through the operating system, or
 * hide the window after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using System;
using Newtonsoft.Json;
using System.Security.Cryptography;
using UnityEngine.Networking;

public class KefuUI : WindowBase
{
    public Text ContentText;
    public Button back;
    public Button copy;
    private AudioClip m_CurrentClip;
    public void Awake()
    {
        // Child lookups and listener wiring run only when ContentText was not set in the
        // inspector, so a prefab with it preassigned keeps whatever buttons and listeners it
        // already has.
        if (ContentText == null)
        {
            ContentText = transform.Find("jy").Find("Text").Find("Text").GetComponent<Text>();
            back = transform.Find("Image").Find("back").GetComponent<Button>();
            back.onClick.AddListener(HideWindow);
            copy = ContentText.transform.Find("b").GetComponent<Button>();
            copy.onClick.AddListener(ONClickCopy);
        }
    }
    void Start()
    {
    }
    public void OpenWebView(string str = null)
    {
        try
        {
            CommonController.ShowMessage("开始浏览网页", 2);
            Application.OpenURL(str);
        }
        catch (Exception)
        {
            throw;
        }
    }
    public void CloseWeb()
    {
        StartCoroutine(Closeweb());
    }

    public void Send(string str)
    {
    }

    IEnumerator Closeweb()
    {
        // HideWindow runs only after this 0.05 second wait, not in the same call as CloseWeb.
        yield return new WaitForSeconds(0.05f);
        HideWindow();
    }

    public void ONClickCopy()
    {
        try
        {
            // On iPhone nothing is copied and no message appears. Android calls the current
            // activity's CopyClip Java method, and every other platform writes to Unity's system
            // copy buffer.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    jo.GetStatic<AndroidJavaObject>("currentActivity").Call("CopyClip", ContentText.text);
                    CommonController.ShowMessage("复制成功", 2);
                }
                else
                {
                    GUIUtility.systemCopyBuffer = ContentText.text;
                    CommonController.ShowMessage("复制成功", 2);
                }
            }
        }
        catch (System.Exception e)
        {
            // A failure on either route shows a failure message and logs the exception instead of
            // propagating it.
            CommonController.ShowMessage("复制失败", 2);
            Debug.Log(e);
        }
    }
}
