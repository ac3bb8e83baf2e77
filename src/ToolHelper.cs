/*
 * Groups static helpers for a Unity UI: clock and relative-time text, frame-stepped coroutine
 * tweens (colour, fill, scale, position, alpha, shake, circle, spin), a cached text download, file
 * reads and writes under persistentDataPath, child lookup and click wiring, list and string
 * conversion, and rich-text colour extensions. Most tweens take a step count from duration times
 * Application.targetFrameRate, apply one equal increment per WaitForFixedUpdate, and then snap to
 * the target. Methods returning IEnumerator must be started by the caller on a MonoBehaviour;
 * DownText and LocalMoveTo start theirs on GameManager.ins. SaveNetTexture and GetSpritePath share
 * one url-to-filename mapping, so a saved file is found again by the same url.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using DebugView = UnityEngine.Debug;
using Debug = UnityEngine.Debug;
using File = System.IO.File;
using Guid = System.Guid;
using Random = UnityEngine.Random;
using Stopwatch = System.Diagnostics.Stopwatch;
using Thread = System.Threading.Thread;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static class Tool
{
    /// <summary>
    /// Formats a count of seconds as zero-padded minutes and seconds, e.g. 125 gives "02:05".
    /// Minutes are not wrapped into hours, so 6000 gives "100:00".
    /// </summary>
    public static string IntToTime(int rTime)
    {
        string ret = "";
        int resttime = rTime;
        int min = resttime / 60;
        if (min < 10)
        {
            ret = "0" + min;
        }
        else
        {
            ret = min.ToString();
        }
        ret += ":";
        int seconds = resttime % 60;
        if (seconds < 10)
        {
            ret = ret + "0" + seconds;
        }
        else
        {
            ret += seconds;
        }
        return ret;
    }

    /// <summary>
    /// Parses ftime and reports how long ago it was, using the largest unit whose truncated count
    /// is above zero. For example, 26 hours ago gives TotalDays 1.08, so the result is "1" plus the
    /// day suffix.
    /// </summary>
    public static string GetTimePass(string ftime)
    {
        DateTime yourDateTime = Convert.ToDateTime(ftime);
        TimeSpan time = DateTime.Now.Subtract(yourDateTime);

        if ((int)time.TotalDays > 0)
            return ((int)time.TotalDays).ToString() + "天前";
        if ((int)time.TotalHours > 0)
            return ((int)time.TotalHours).ToString() + "小时前";
        if ((int)time.TotalMinutes > 0)
            return ((int)time.TotalMinutes).ToString() + "分钟前";
        if ((int)time.TotalSeconds > 0)
            return ((int)time.TotalSeconds).ToString() + "秒前";
        // Reached when less than one whole second has passed, or when ftime is in the future; the
        // method logs an error and returns an empty string.
        Debug.LogError("刚刚");
        return "";
    }

    /// <summary>
    /// Mirrors GetTimePass for a future time, returning the count plus a "later" suffix. A time
    /// already past, or under a second away, falls through to the fixed fallback text.
    /// </summary>
    public static string GetValidTime(string validTime)
    {
        DateTime yourDateTime = Convert.ToDateTime(validTime);
        TimeSpan time = yourDateTime.Subtract(DateTime.Now);

        if ((int)time.TotalDays > 0)
            return ((int)time.TotalDays).ToString() + "天后";
        if ((int)time.TotalHours > 0)
            return ((int)time.TotalHours).ToString() + "小时后";
        if ((int)time.TotalMinutes > 0)
            return ((int)time.TotalMinutes).ToString() + "分钟后";
        if ((int)time.TotalSeconds > 0)
            return ((int)time.TotalSeconds).ToString() + "秒后";
        return "已";
    }
    #region 变化颜色
    /// <summary>
    /// Fades an Image colour in equal steps. At duration 0.5 and targetFrameRate 60 there are 30
    /// steps, each adding a thirtieth of (to - from). The waits are fixed updates, so real time
    /// follows the physics timestep rather than the frame rate.
    /// </summary>
    public static IEnumerator WaitChangeColor(Image image, Color from, Color to, float duration)
    {
        image.color = from;
        int allFram = (int)(duration * Application.targetFrameRate);
        // If allFram is 0 or negative (a short duration, or an unset targetFrameRate of -1), the
        // loop is skipped and the final assignment jumps straight to the target colour.
        Color onceChange = (to - from) / allFram;
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            fram++;
            // The colour is recomputed from the start value and the step index instead of being
            // accumulated, so rounding does not build up.
            image.color = from + fram * onceChange;
        }
        image.color = to;
    }
    #endregion

    #region 图片变大
    /// <summary>
    /// Animates Image.fillAmount with the same step scheme as WaitChangeColor, and stops quietly if
    /// the image is destroyed mid-way.
    /// </summary>
    public static IEnumerator ImageFillAmountMoveTo(Image image, float from, float to, float duration)
    {
        image.fillAmount = from;
        int allFram = (int)(duration * Application.targetFrameRate);
        float onceChange = (to - from) / allFram;
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (image == null) yield break;
            fram++;
            image.fillAmount = from + fram * onceChange;
        }
        image.fillAmount = to;
    }
    #endregion

    #region 文件操作

    public static string GetSpritePath(string url, bool useSave = false)
    {
        if (!useSave)
        {
            return null;
        }
        string persistentPath = url.Replace(":", "~");
        persistentPath = persistentPath.Replace("/", "_");
        string localFilePath = Application.persistentDataPath + "/headTexture/" + persistentPath;

        if (File.Exists(localFilePath))
        {
            return localFilePath;
        }
        return null;
    }
    /// <summary>
    /// Writes downloaded bytes to the same path GetSpritePath looks up, overwriting any earlier
    /// copy, and returns that path.
    /// </summary>
    public static string SaveNetTexture(string url, byte[] bs)
    {
        string persistentPath = url.Replace(":", "~");
        persistentPath = persistentPath.Replace("/", "_");
        string localFilePath = Application.persistentDataPath + "/headTexture/" + persistentPath;
        WriteBytes(localFilePath, bs);
        return localFilePath;
    }

    /// <summary>
    /// 文件上次使用距离今天的间隔
    /// </summary>
    /// <param name="localPath"></param>
    /// <returns></returns>
    public static int FileDelayTime(string localPath)
    {
        // TimeSpan.Days truncates, so a file last written 47 hours ago reports 1.
        FileInfo fileInfo = new FileInfo(localPath);

        DateTime lastWriteTime = fileInfo.LastWriteTime;
        TimeSpan time = DateTime.Now.Subtract(fileInfo.LastWriteTime);

        return time.Days;
    }

    /// <summary>
    /// The static class has no MonoBehaviour of its own, so coroutines started here run on
    /// GameManager.ins and stop if that object is disabled or destroyed.
    /// </summary>
    static Coroutine StartCoroutine(IEnumerator routine)
    {
        return GameManager.ins.StartCoroutine(routine);
    }

    /// <summary>
    /// Swaps ordinary spaces for no-break spaces (U+00A0) so the text layout does not break lines
    /// at them.
    /// </summary>
    public static string RemoveBText(string str)
    {
        return str.Replace(" ", "\u00A0");
    }

    /// <summary>
    /// Starts the download on GameManager.ins; act later receives the text, or null once retries
    /// run out. With the default maxErrorCount of 2, the first error raises it to 3 and allows one
    /// retry, and a second error raises it to 4 and gives up, so at most two requests are made.
    /// </summary>
    public static void DownText(string url, UnityAction<string> act, int maxErrorCount = 2)
    {
        GameManager.ins.StartCoroutine(WaitDownText(url, act, maxErrorCount));
    }

    static IEnumerator WaitDownText(string url, UnityAction<string> act, int maxErrorCount = 2)
    {
        CommonController.ShowLog();
        Stopwatch stopw = new Stopwatch();//秒表
        stopw.Start();//开始
        string path = url;
        Debug.Log("下载单词路径：   " + path);

        // The cache path sits under persistentDataPath and is built from the url with the download
        // address part replaced, so the same url always maps to the same local file.
        string localPath = Application.persistentDataPath + url.Replace(Manager.downloadAddress, ' ');

        if (Manager.useSave && File.Exists(localPath))
        {
            FileInfo fileInfo = new FileInfo(localPath);
            DateTime lastWriteTime = fileInfo.LastWriteTime;

            TimeSpan time = DateTime.Now.Subtract(fileInfo.LastWriteTime);
            int dayCount = time.Days;
            // The cached copy is used without any request when it was written less than a whole
            // day ago, or when the device is on carrier data, whatever its age.
            if ( dayCount < 1 || Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                Debug.Log("间隔天数 " + dayCount + "最后记录时间小于一天或是流量状态，直接读取本地");
                CommonController.ShowLog(false);
                act(LoadTextFromFile(localPath));
                yield break;
            }
        }

        UnityWebRequest uw = new UnityWebRequest(path);
        // Timeout is in seconds; a timeout shows up as a non-empty error and goes through the
        // retry branch below.
        uw.timeout = 5;
        uw.downloadHandler = new DownloadHandlerBuffer();

        yield return uw.SendWebRequest();


        if (!string.IsNullOrEmpty(uw.error))
        {
            maxErrorCount++;
            if (maxErrorCount <= 3)
            {
                // A fresh coroutine carries the raised count into the next attempt; the exception
                // thrown right after it ends this coroutine.
                GameManager.ins.StartCoroutine(WaitDownText(url, act, maxErrorCount));
                throw new Exception("出错 " + maxErrorCount + "   msg " + uw.error);
            }
            else
            {
                CommonController.ShowLog(false);
                act(null);
            }
            yield break;
        }
        string ss = uw.downloadHandler.text;
        stopw.Stop();
        Debug.Log(" 下载用时：" + stopw.ElapsedMilliseconds + " ms");
        CommonController.ShowLog(false);
        // The callback runs before the cache write, so act sees the text even if writing fails
        // afterwards. Rewriting the file also refreshes its last write time, which restarts the
        // one-day window above.
        act(ss);
        if (Manager.useSave)
        {
            //一律写入二进制数组,每次都查看是否更新
            WriteBytes(localPath, uw.downloadHandler.data);
        }
        yield break;
    }

    /// <summary>
    /// Returns the file as UTF-8 text, or null when the file is missing or reading throws; both
    /// cases are logged.
    /// </summary>
    private static string LoadTextFromFile(string filePath)
    {
        try
        {
            if (File.Exists(filePath))
            {
                return File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            }
            else
            {
                Debug.LogError("文件不存在");
            }
        }
        catch (Exception e)
        {
            Debug.LogError("读取file出错" + e.Message);
        }
        return null;
    }
    /// <summary>
    /// Replaces any existing file and creates the parent folder first. DirectoryInfo(path).Parent
    /// gives the folder that contains the file. WriteLine adds a line terminator, so the stored
    /// text ends with one extra newline.
    /// </summary>
    public static void WriteText(string path, string content)
    {
        if (File.Exists(path))
        {
            File.Delete(path); //删文件
        }
        var m = new DirectoryInfo(path).Parent;
        string dir = m.FullName;
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);//创建目录
        }
        Debug.Log("写入路径为：" + path + "   父路径  " + dir);
        Stream writestream = File.Create(path);
        StreamWriter writer = new StreamWriter(writestream);
        writer.WriteLine(content);//写入文件
        writer.Close();//关闭写入器
        writestream.Close();//关闭文件流
    }

    /// <summary>
    /// Same delete-then-create-folder sequence as WriteText, but it stores the bytes exactly, with
    /// nothing appended.
    /// </summary>
    public static void WriteBytes(string path, byte[] bs)
    {
        if (File.Exists(path))
        {
            File.Delete(path); //删文件
        }
        var m = new DirectoryInfo(path).Parent;
        string dir = m.FullName;
        if (!Directory.Exists(dir))
        {
            Debug.Log("parent path " + dir);
            Directory.CreateDirectory(dir);//创建目录
        }
        Debug.Log("写入路径为：" + path + "   父路径  " + dir);

        File.WriteAllBytes(path, bs);//写入文件
    }
    /// <summary>
    /// A missing file is logged and yields an empty string rather than null, so callers can use the
    /// result directly.
    /// </summary>
    public static string ReadAllString(string path)
    {
        if (!File.Exists(path))
        {
            Debug.LogError("路径 text 为空 " + path);
            return "";
        }
        else
        {
            return File.ReadAllText(path, System.Text.Encoding.UTF8);
        }
    }
    /// <summary>
    /// 读取多行文本
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static List<string> ReadWithLine(string path)
    {
        // Splits only on '\n': a file written by WriteText as "a\nb\n" yields ["a", "b", ""], and
        // CRLF files keep a trailing '\r' on each line. Every line is also logged.
        if (!File.Exists(path))
        {
            Debug.LogError("路径 text 为空 " + path);
            return new List<string>();
        }
        else
        {
            string ss = ReadAllString(path);
            List<string> strings = new List<string>();
            strings.AddRange(ss.Split('\n'));

            foreach (var item in strings)
            {
                Debug.Log(item);
            }
            return strings;
        }
    }

    #endregion

    #region 文字变化
    /// <summary>
    /// Marquee for one UI Text. The ContentSizeFitter sizes the text first, then the text is
    /// compared with its parent's width. Text that fits is centred and stays still. Wider text is
    /// pinned by its left edge to the parent's left edge and then scrolls.
    /// </summary>
    public static IEnumerator RunText(Text text, string str, float speed = -100)
    {
        text.gameObject.SetActive(true);
        text.text = str;
        // The fitter must update before sizeDelta is read below; otherwise the width comparison
        // uses the previous text's size.
        text.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        Transform trans = text.transform;
        RectTransform selfRect = text.GetComponent<RectTransform>();
        RectTransform parentRect = trans.parent.GetComponent<RectTransform>();
        if (selfRect.sizeDelta.x > parentRect.sizeDelta.x)
        {
            selfRect.pivot = new Vector2(0, 0.5f);
            Canvas.ForceUpdateCanvases();
            trans.localPosition = new Vector3(-trans.parent.GetComponent<RectTransform>().sizeDelta.x / 2, 0);
        }
        else
        {
            selfRect.pivot = new Vector2(0.5f, 0.5f);
            Canvas.ForceUpdateCanvases();
            trans.localPosition = Vector3.zero;
        }
        while (true)
        {
            if (text == null) yield break;
            yield return new WaitForFixedUpdate();
            if (selfRect.sizeDelta.x > parentRect.sizeDelta.x)
            {
                // Movement stops once x reaches parentWidth/2 - selfWidth, which is where the
                // text's right end lines up with the parent's right edge. The coroutine keeps
                // idling after that and ends only when the text is destroyed.
                if (trans.localPosition.x > -selfRect.sizeDelta.x + parentRect.sizeDelta.x / 2)
                {
                    // speed / 50 per fixed step: the default of -100 moves 2 units left each step.
                    trans.localPosition += new Vector3(speed, 0) / 50;
                }
            }
        }
    }
    #endregion

    #region 改变大小
    /// <summary>
    /// Scales uniformly from f to t, then, when duration2 is non-zero, back to f. The return leg
    /// reuses the first leg's step count, so duration2 only acts as a switch.
    /// </summary>
    public static IEnumerator ChangeSize(Transform transform, float f, float t, float duration, float duration2 = 0)
    {
        if (transform == null) yield break;
        Vector2 from = new Vector2(f, f);
        Vector2 to = new Vector2(t, t);
        transform.localScale = from;
        int allFram = (int)(duration * Application.targetFrameRate);
        Vector3 onceChange = (to - from) / allFram;
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            // Scale is accumulated here rather than recomputed, so the snaps to `to` and `from`
            // after each loop absorb any rounding drift.
            transform.localScale += onceChange;
            fram++;
        }
        transform.localScale = to;
        if (duration2 == 0) yield break;
        fram = 0;
        onceChange = (from - to) / allFram;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            transform.localScale += onceChange;
            fram++;
        }
        transform.localScale = from;
    }
    #endregion

    #region 移动相关

    /// <summary>
    /// Local-space linear move with the shared step scheme. The back callback runs only when the
    /// move finishes, not when the transform is destroyed first.
    /// </summary>
    public static IEnumerator WaitLocalMoveTo(Transform transform, Vector3 to, float duration, Action back = null)
    {
        if (transform == null) yield break;
        Vector3 from = transform.localPosition;
        int allFram = (int)(duration * Application.targetFrameRate);
        Vector3 onceChange = (to - from) / allFram;
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            fram++;
            transform.localPosition = from + fram * onceChange;
        }
        transform.localPosition = to;
        if (back != null)
        {
            back();
        }
    }
    /// <summary>
    /// World-space counterpart of WaitLocalMoveTo, without a completion callback.
    /// </summary>
    public static IEnumerator WorldMoveTo(Transform transform, Vector3 to, float duration)
    {
        if (transform == null) yield break;
        Vector3 from = transform.position;
        int allFram = (int)(duration * Application.targetFrameRate);
        Vector3 onceChange = (to - from) / allFram;
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            fram++;
            transform.position = from + fram * onceChange;
        }
        transform.position = to;
    }

    /// <summary>
    /// Eases out by covering onceLearp of the remaining gap each step. With the default 0.2 the gap
    /// shrinks to 0.8^n, so after 30 steps about 0.12% remains; the final line then snaps to the
    /// target.
    /// </summary>
    public static IEnumerator LocalMoveLearpTo(Transform transform, Vector3 to, float duration, float onceLearp = 0.2f)
    {
        if (transform == null) yield break;
        Vector3 from = transform.localPosition;
        int allFram = (int)(duration * Application.targetFrameRate);
        //平滑过渡
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            fram++;
            var change = to - transform.localPosition;
            transform.localPosition += change * onceLearp;
        }
        transform.localPosition = to;
    }

    /// <summary>
    /// 位置移动并且透明度渐变
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="to"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static IEnumerator LocalMoveToAlpha(Transform transform, Vector3 to, float duration, int startAlpha = 1)
    {
        // Adds a CanvasGroup if the object has none, so alpha can be faded for the whole subtree.
        if (transform == null) yield break;
        Vector3 from = transform.localPosition;
        int allFram = (int)(duration * Application.targetFrameRate);
        Vector3 onceChange = (to - from) / allFram;
        int fram = 0;
        CanvasGroup cg = transform.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = transform.gameObject.AddComponent<CanvasGroup>();
        }
        cg.alpha = startAlpha;
        // startAlpha 1 fades out to 0, and any other start fades in by 1/allFram per step. Only
        // the position is snapped after the loop; alpha ends where the accumulated steps leave it.
        float onceAlpha = 1f / allFram;
        if (startAlpha == 1)
        {
            onceAlpha = -onceAlpha;
        }
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            transform.localPosition += onceChange;
            cg.alpha += onceAlpha;
            fram++;
        }
        transform.localPosition = to;
    }

    /// <summary>
    /// 位置移动并且透明度渐变
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="to"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static IEnumerator WorldMoveToAlpha(Transform transform, Vector3 to, float duration, int startAlpha = 1)
    {
        // World-space version of LocalMoveToAlpha with the same alpha rules.
        if (transform == null) yield break;
        Vector3 from = transform.position;
        int allFram = (int)(duration * Application.targetFrameRate);
        Vector3 onceChange = (to - from) / allFram;
        int fram = 0;
        CanvasGroup cg = transform.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = transform.gameObject.AddComponent<CanvasGroup>();
        }
        cg.alpha = startAlpha;
        float onceAlpha = 1f / allFram;
        if (startAlpha == 1)
        {
            onceAlpha = -onceAlpha;
        }
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            transform.position += onceChange;
            cg.alpha += onceAlpha;
            fram++;
        }
        transform.position = to;
    }


    //匀速移动
    public static IEnumerator WordMoveTowards(Transform transform, Vector3 to, float speed, Action commonDo)
    {
        // Moves at a constant speed measured per fixed step, not per second. The +1 keeps each
        // step at or below speed: distance 10 at speed 3 gives 4 steps of 2.5.
        if (transform == null) yield break;
        Vector3 from = transform.position;
        float dis = Vector3.Distance(to, from);
        int allFram = (int)(dis / speed) + 1;
        Vector3 onceChange = (to - from) / allFram;
        int fram = 0;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            fram++;
            transform.position = from + fram * onceChange;

        }
        transform.position = to;
        if (commonDo != null)
        {
            commonDo();
        }
    }

    /// <summary>
    /// 左右动摇
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="shakeTime"></param>
    /// <param name="ShakeDis"></param>
    /// <param name="ShakeFps"></param>
    /// <returns></returns>
    public static IEnumerator Shake(Transform transform, bool startLeft = true, float shakeTime = 0.3f, float ShakeDis = 10f, float ShakeFps = 25f)
    {
        // Jitters horizontally around the start position with shrinking amplitude, alternating
        // sides each tick. The defaults give a 40 ms delay and 7.5 as the count; `shakeCount-- >
        // 0` then runs 8 ticks (7.5 down to 0.5), and amplitude drops by 10/7.5 per tick.
        if (transform == null) yield break;
        Vector2 startPos = transform.localPosition;
        Time.time.ToString();
        float onceDelay = 1000 / ShakeFps;
        float onceReduce = ShakeDis / (shakeTime * ShakeFps);
        float nowDis = ShakeDis;
        startLeft = true;
        //起始摇摆方向

        float shakeCount = shakeTime * ShakeFps;

        while (shakeCount-- > 0)
        {
            yield return new WaitForSeconds(onceDelay / 1000.0f);

            if (startLeft)
            {
                // Each offset is random between half and all of the current amplitude, so the
                // swings vary while staying inside the envelope.
                transform.localPosition = new Vector3(startPos.x - Random.Range(nowDis / 2, nowDis), startPos.y);
            }
            else
            {
                transform.localPosition = new Vector3(startPos.x + Random.Range(nowDis / 2, nowDis), startPos.y);
            }

            startLeft = !startLeft;
            nowDis -= onceReduce;
        }
        transform.localPosition = startPos;
    }

    /// <summary>
    /// 透明度渐变出现
    /// </summary>
    /// <param name="transform"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static IEnumerator Alpha(Transform transform, float from, float to, float duration, float delay = 0)
    {
        // Fades a CanvasGroup from one alpha to another. Alpha is set to `from` at once, so the
        // element shows its starting alpha for the whole optional delay.
        if (transform == null) yield break;
        CanvasGroup cg = transform.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = transform.gameObject.AddComponent<CanvasGroup>();
        }
        cg.alpha = from;
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // The step count is the unrounded product: duration 0.25 at 30 fps gives 7.5, the loop
        // runs 8 times, and the final assignment corrects the overshoot.
        float onceChange = (to - from) / (duration * Application.targetFrameRate);
        for (int fram = 0; fram < duration * Application.targetFrameRate; fram++)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            cg.alpha += onceChange;
        }
        cg.alpha = to;
    }



    //渐变晃动
    public static IEnumerator LoopAlpha(Transform transform, float from = 1, float to = 0, float onceChange = 0.05f)
    {
        // Pulses alpha back and forth between from and to by onceChange per fixed step, with no
        // end time. It stops only when the object is destroyed or deactivated, because activeSelf
        // is checked after every wait.
        CanvasGroup cg = transform.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = transform.gameObject.AddComponent<CanvasGroup>();
        }
        cg.alpha = from;
        bool up = false;
        // The first direction heads toward `to`; after that, each bound reversal uses min and max,
        // so passing from > to also works.
        if (to > from)
        {
            up = true;
        }
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null || !transform.gameObject.activeSelf) yield break;
            if (up)
            {
                cg.alpha += onceChange;
                if (cg.alpha >= Mathf.Max(from, to))
                {
                    up = false;
                }
            }
            else
            {
                cg.alpha -= onceChange;
                if (cg.alpha <= Mathf.Min(from, to))
                {
                    up = true;
                }
            }
        }
    }

    /// <summary>
    /// Animates the grid's disY spacing and calls RePostion after every change, so child positions
    /// follow each step and the final exact value.
    /// </summary>
    public static IEnumerator MyGridChange(MY.MyGrideUpdate myg, float from, float to, float delay = 0.5f)
    {
        myg.disY = from;
        myg.RePostion();
        int fram = 0;
        float allFram = delay * Application.targetFrameRate;
        float once = (to - from) / allFram;
        while (fram < allFram)
        {
            yield return new WaitForFixedUpdate();
            if (myg.gameObject == null) yield break;
            myg.disY += once;
            myg.RePostion();
            fram++;
        }
        myg.disY = to;
        myg.RePostion();
    }
    /// <summary>
    /// 执行圆周运动
    /// </summary>
    /// <param name="transform">运动物体的Transform</param>
    /// <param name="r">半径</param>
    /// <param name="onceAngle">圆周运动顺时针方向角速度</param>
    /// <returns></returns>
    public static IEnumerator LocalMoveCircle(Transform transform, float r, float onceAngle)
    {
        // The start position is the centre of the circle: the first step jumps to radius r, and
        // angle 0 points along +y. Because x uses sin, increasing angles go clockwise, e.g.
        // onceAngle 90 visits (r,0), then (0,-r), then (-r,0).
        Vector3 startPos = transform.localPosition;
        float angle = 0;
        int fram = 0;
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null) yield break;
            fram++;
            angle = fram * onceAngle;
            // Keeps the angle within one turn while fram keeps counting, so the quarter-angle
            // checks below can match exactly.
            angle %= 360;
            //采用极坐标转换方法  公式： x= r * sin a ,y = r * cos a
            float vx = 0;
            float vy = 0;
            // Exact values at 0, 90, 180 and 270 degrees avoid the tiny residues sin and cos leave
            // after the degree-to-radian conversion.
            if (angle == 0)
            {
                vy = r;
                vx = 0;
            }
            else if (angle == 90)
            {
                vx = r;
                vy = 0;
            }
            else if (angle == 180)
            {
                vy = -r;
                vx = 0;
            }
            else if (angle == 270)
            {
                vx = -r;
                vy = 0;
            }
            else
            {
                angle = angle * Mathf.PI / 180;//将角度转化为弧度制  1° = π/ 180
                vx = Mathf.Sin(angle) * r;
                vy = Mathf.Cos(angle) * r;
            }
            transform.localPosition = startPos + new Vector3(vx, vy);
        }
    }

    #region 绕自身旋转
    public static IEnumerator RotateSelf(Transform transform, float speed)
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (transform == null || !transform.gameObject.activeSelf) yield break;
            // Spins about z at speed degrees per second. Inside a fixed-update coroutine
            // Time.deltaTime returns the fixed timestep, so the rate stays steady. The loop ends
            // when the object is destroyed or deactivated.
            transform.localRotation *= Quaternion.Euler(0, 0, speed * Time.deltaTime);
        }
    }
    #endregion

    #endregion

    #region 查找与按钮

    //按路径查找子节点，找不到时打印路径
    public static Transform FindFormatLocal(Transform parent, string path)
    {
        // Returns null after logging the full path, so callers still need to handle a missing
        // child.
        Transform t = parent.Find(path);
        if (t == null)
        {
            Debug.LogError("找不到节点 " + parent.name + "/" + path);
        }
        return t;
    }

    public static Transform FindFormat(Transform parent, string path)
    {
        return FindFormatLocal(parent, path);
    }

    //给Button（没有时给MyToggle）添加点击事件，sound为点击音效
    public static void AddOnClick(Component target, Action call, bool sound = false)
    {
        // The optional click sound plays before call. A MyToggle passed as target skips the Button
        // lookup; otherwise a Button on the same object takes priority, and a MyToggle component
        // is the fallback.
        UnityAction act = () => { if (sound) SoundManager.PlayClick(); call(); };
        MyToggle toggle = target as MyToggle;
        Button b = toggle == null ? target.GetComponent<Button>() : null;
        if (b != null)
        {
            b.onClick.AddListener(act);
        }
        else
        {
            (toggle ?? target.GetComponent<MyToggle>()).AddOnClickListener(act);
        }
    }

    public static void AddOnClick<T>(Component target, Action<T> call, T para, bool sound = false)
    {
        // para is captured when the listener is added, so every click passes that same value.
        AddOnClick(target, () => call(para), sound);
    }

    //MyToggle选中时的事件
    public static void AddOnChoose(Component target, Action call, bool sound = false)
    {
        (target as MyToggle ?? target.GetComponent<MyToggle>()).AddOnChooseListener(() => { if (sound) SoundManager.PlayClick(); call(); });
    }

    /// <summary>
    /// para is captured when the listener is added, like the AddOnClick overload above.
    /// </summary>
    public static void AddOnChoose<T>(Component target, Action<T> call, T para, bool sound = false)
    {
        AddOnChoose(target, () => call(para), sound);
    }

    /// <summary>
    /// Fire-and-forget version of WaitLocalMoveTo that runs on GameManager.ins.
    /// </summary>
    public static void LocalMoveTo(Transform transform, Vector3 to, float duration, Action back = null)
    {
        StartCoroutine(WaitLocalMoveTo(transform, to, duration, back));
    }
    #endregion

    #region 列表与字符串
    //"1,2,3" 转 List<int>，格式错误返回 null
    public static List<int> StringToList(string str)
    {
        // Accepts full-width commas and spaces around items: "1, 2，3" gives [1,2,3]. Any bad item
        // returns null, including an empty string, because Split yields one empty entry.
        List<int> list = new List<int>();
        foreach (string s in str.Replace("，", ",").Split(','))
        {
            int v;
            if (!int.TryParse(s.Trim(), out v)) return null;
            list.Add(v);
        }
        return list;
    }

    public static string ToListString<T>(List<T> list)
    {
        // Joins each element's ToString with commas; for ints, StringToList reads the result back.
        return string.Join(",", list);
    }

    public static List<T> ToList<T>(T[,] array)
    {
        List<T> list = new List<T>();
        // foreach over a rectangular array visits elements in row-major order: [0,0], [0,1] … then
        // [1,0].
        foreach (T t in array) list.Add(t);
        return list;
    }
    #endregion

    #region 富文本颜色（同 MyText）
    /// <summary>
    /// Extension forms that forward to the MyText helpers of the same names, so a string can be
    /// coloured by chaining.
    /// </summary>
    public static string SetBlue(this string str) { return MyText.SetBlue(str); }
    public static string SetRed(this string str) { return MyText.SetRed(str); }
    public static string SetGreen(this string str) { return MyText.SetGreen(str); }
    public static string SetOrange(this string str) { return MyText.SetOrange(str); }
    #endregion

    public static void AddOnClickListener<T>(this Button b, Action<T> call, T para)
    {
        // Wraps the Action in a UnityAction of the same type and hands it, with the fixed para, to
        // CommonController.
        CommonController.AddOnClickListener(b, new UnityAction<T>(call), para);
    }
}
