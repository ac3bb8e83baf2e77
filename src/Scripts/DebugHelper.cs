/*
 * Mirrors Unity log output into an on-screen Text when GameManager.ins.isShowLog is set at enable
 * time, keeping the text positioned for its growing height and drawn above its siblings.
 * OnClickOut copies the whole log into an input field and, on Android or iOS, to the clipboard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugHelper : MonoBehaviour
{
    public Text logInfoText;
    public InputField outInput;

    void OnEnable()
    {
        if (GameManager.ins.isShowLog)
        {
            Application.logMessageReceived += HandleLog;
        }
    }
    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }
    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    public void ShowInput(object str)
    {
        string pre = logInfoText.text;
        // Past 3000 characters, only the first 2800 are kept before the new line is appended.
        if (pre.Length >= 3000)
        {
            pre = pre.Remove(2800);
        }
        logInfoText.text = pre + "\r\n" + str.ToString();
        logInfoText.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        RectTransform info = logInfoText.GetComponent<RectTransform>();
        RectTransform totalRect = logInfoText.transform.parent.GetComponent<RectTransform>();
        // Moves the text up as it grows: y is its height minus half the parent's height.
        logInfoText.transform.localPosition = new Vector3(0, info.sizeDelta.y - totalRect.sizeDelta.y / 2);

        transform.SetAsLastSibling();
    }

    public void OnClickOut()
    {
        outInput.gameObject.SetActive(true);
        outInput.text = logInfoText.text;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GUIUtility.systemCopyBuffer = outInput.text;
            CommonController.ShowMessage("已导出到剪贴板");
        }
    }

    /// <summary>
    /// 日志回调方法
    /// </summary>
    void HandleLog(string message, string stackTrace, LogType type)
    {
        string logInfo = "";
        // Errors and exceptions carry their stack trace and plain logs keep only their first line.
        // Warnings and asserts stay empty and are dropped below.
        if (type == LogType.Error)
        {
            logInfo = type.ToString() + ":" + message + "\n stack: " + stackTrace;
        }
        else if (type == LogType.Exception)
        {
            logInfo = type.ToString() + ":" + message + "\n stack: " + stackTrace;
        }
        else if (type == LogType.Log)
        {
            logInfo = message.Split('\n')[0];
        }
        logInfo.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
        if (string.IsNullOrEmpty(logInfo))
        {
            return;
        }
        ShowInput(logInfo);
    }


}
