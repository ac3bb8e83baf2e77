/*
 * Shows a frame rate at the bottom centre and, once AddMsInfo has been fed, a colour-coded
 * millisecond value at the top right, both drawn with immediate-mode GUI. Other code reaches it
 * through the static ins set in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugInfo : MonoBehaviour
{
    public static DebugInfo ins;

    private List<float> mss = new List<float>();
    /// <summary>
    /// Takes seconds and keeps a whole-millisecond average that includes the new sample before the
    /// oldest is dropped, so up to four samples count; e.g. 0.05, 0.08 and 0.11 give 80.
    /// </summary>
    public void AddMsInfo(float ms)
    {
        mss.Add(ms);
        nowMs = 0;
        foreach (var item in mss)
        {
            nowMs += item;
        }
        nowMs /= mss.Count;
        if (mss.Count > 3)
        {
            mss.RemoveAt(0);
        }
        nowMs = (int)(nowMs * 1000);
    }

    int index;
    float[] times;
    float fps;
    float now = 0;


    int i;
    float nowMs;

    void Start()
    {
        times = new float[60];
        index = 0;
        now = Time.time;
        this.i = 0;
        ins = this;
    }

    private void Update()
    {
        float timeCount = 0;
        int length = times.Length;
        // A 60-slot ring of frame times; until it fills, empty slots count as zero and the rate
        // reads high.
        times[index % length] = Time.deltaTime;
        index++;
        for (int i = 0; i < length; i++)
        {
            timeCount += times[i];
        }
        if (timeCount > 0)
        {
            fps = (float)length / timeCount;
        }
    }

    void OnGUI()
    {
        //FPS显示
        GUIStyle txtStyle = new GUIStyle();
        txtStyle.fontSize = 28;
        txtStyle.alignment = TextAnchor.MiddleCenter;
        Rect r2 = new Rect(Screen.width / 2 - 60, Screen.height - 30, 120, 30);
        txtStyle.normal.textColor = Color.white;
        GUI.Label(r2, (Mathf.Round(fps * 10) / 10).ToString() + "", txtStyle);

        if (nowMs != 0)
        {
            GUIStyle txtStyle2 = new GUIStyle();
            txtStyle2.fontSize = 28;
            txtStyle2.alignment = TextAnchor.MiddleCenter;
            Rect r = new Rect(Screen.width - 100, 0, 100, 30);
            // Below 100 ms the value is green, below 200 yellow, otherwise red.
            if (nowMs < 100)
            {
                txtStyle2.normal.textColor = Color.green;
            }
            else if (nowMs < 200)
            {
                txtStyle2.normal.textColor = Color.yellow;
            }
            else
            {
                txtStyle2.normal.textColor = Color.red;
            }
            GUI.Label(r, nowMs.ToString()+"ms", txtStyle2);
        }
    }
}
