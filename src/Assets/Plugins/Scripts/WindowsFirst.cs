/*
 * Keeps one desktop window, looked up by its exact title, in front of the others: on every physics
 * step it asks User32 for that window and, whenever a different window holds the foreground,
 * maximizes and activates it.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class WindowsFirst : MonoBehaviour
{
    //新加入处理 DLL逻辑
    [DllImport("User32.dll", EntryPoint = "FindWindow")]
    private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    //前台窗口
    [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
    private static extern IntPtr GetForegroundWindow();

    [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
    private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

    void FixedUpdate()
    {
        IntPtr hwd;
        hwd = FindWindow(null, "天天乐电玩城");
        // A zero handle means no window with that title exists, so nothing else is attempted this
        // step.
        if (hwd == IntPtr.Zero)
        {
            print("notfind  ");
            return;
        }
        IntPtr hwd1 = GetForegroundWindow();
        // Comparing the two handles skips the show and activate calls while the window already has
        // focus.
        if (hwd != hwd1)
        {
            ShowWindowAsync(hwd, 3 /* SW_MAXIMIZE */);
            SetForegroundWindow(hwd);
        }
    }


}
