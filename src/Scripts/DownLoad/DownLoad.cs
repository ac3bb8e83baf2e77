/*
 * Downloads a URL to a file on a background thread, resuming from the bytes already on disk when
 * asked to. The worker thread writes progress and isDone, while callers read them from elsewhere.
 * WaitDown polls isDone until the worker settles it, and Close asks the worker to stop. After a
 * download, GetText reads the saved file once as UTF-8 and caches the text until the next Down
 * clears it. The callbacks run on the worker thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

public partial class DownLoad
{
    /// <summary>
    /// Written by Close and read by the worker once per chunk, so a stop takes effect only between
    /// reads.
    /// </summary>
    private bool isStop = false;
    public float progress { get; private set; }
    /// <summary>
    /// Starts at 0 in Down and is set to 1 or -1 once by the worker when it finishes.
    /// </summary>
    public int isDone { get; private set; } //0 进行中 1 完成 -1 下载失败

    private Thread thread;
    private string savePath;//保存路径

    /// <summary>
    /// With canContinue false any existing file is deleted so the download starts from zero; with
    /// true its bytes are kept and only the rest is requested.
    /// </summary>
    public void Down(string url, string savePath, Action callBack, Action errorBack, bool canContinue = false)
    {
        isStop = false;
        this.progress = 0;
        this.isDone = 0;
        this.thread = null;
        this.savePath = savePath;
        txt = null;
        error = null;

        string tempPath = savePath;
        string targetDir = Directory.GetParent(savePath).FullName; 
        if (canContinue==false && File.Exists(savePath))
        {
            File.Delete(savePath);
        }
        if (!Directory.Exists(targetDir))
        {
            Debug.Log("创建父级目录 " + targetDir);
            Directory.CreateDirectory(targetDir);
        }
        thread = new Thread(new ThreadStart(() => {
            FileStream fs = null;
            try
            {
            fs = new FileStream(tempPath, FileMode.OpenOrCreate, FileAccess.Write);
            // Resume example: 4000 bytes on disk and a total of 10000 means seek to 4000, request
            // from byte 4000, and progress starts at 0.4.
            long currentLenth = fs.Length; //下载的长度初始化为文件的长度
            long totalLenth = GetLength(url);//文件总长度
            if (currentLenth < totalLenth)//如果文件的长度小于总长度，这里防止读取一个已经下载完成的文件出现指针溢出的问题
            {
                fs.Seek(currentLenth, SeekOrigin.Begin);//跳转下载指针到文件流的尾部
                HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest; //创建下载文件的请求
                webRequest.AddRange((int)currentLenth);//设置Range值
                Stream stream = webRequest.GetResponse().GetResponseStream(); //向服务器请求,获得服务器的回应数据流
                byte[] buffer = new byte[16384]; //定义一个字节数据,用来向读入流中写入文件
                int length = stream.Read(buffer, 0, buffer.Length);
                while (length > 0)
                {
                    if (isStop == true)
                    {
                        break;
                    }
                    fs.Write(buffer, 0, length);
                    currentLenth += length;
                    progress = ((float)currentLenth) / ((float)totalLenth);
                    length = stream.Read(buffer, 0, buffer.Length);
                }
                stream.Close();
                stream.Dispose();
            }
            else
            {
                // A file already at or past the total counts as complete, while a total of -1
                // leaves progress at 0 and ends as a failure.
                if (totalLenth != -1)
                {
                    progress = 1;
                }
                else if (totalLenth == -1)
                {
                    progress = 0;
                }
            }
            fs.Close();
            fs.Dispose();
            }
            catch (Exception ee)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                Debug.LogError("下载出错  " + ee);
            }
            // Success depends only on progress being exactly 1, which happens when the written
            // length equals the total; a stop, an exception or a short stream leaves it lower and
            // reports failure.
            if (progress == 1)
            {
                isDone = 1;
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                isDone = -1;
                Debug.LogError("下载出错  " + progress);
                if (errorBack != null)
                {
                    errorBack();
                }
            }
        }));
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// Coroutine that starts Down and then waits one fixed update at a time until isDone leaves 0,
    /// so the callbacks have already run when it ends.
    /// </summary>
    public IEnumerator WaitDown(string url, string savePath, Action callBack, Action errorBack, bool canContinue = false)
    {
        Down(url, savePath, callBack, errorBack, canContinue);
        while (isDone == 0)
        {
            yield return new WaitForFixedUpdate();
        }
        Debug.Log("finish");
    }

    private string txt;
    private string error;
    /// <summary>
    /// On an IOException txt stays null, so a later call tries the file again.
    /// </summary>
    public string GetText()
    {
        if (txt == null)
        {
            try
            {
                byte[] sb;
                FileStream fr = new FileStream(savePath, FileMode.Open);
                sb = new byte[fr.Length];
                fr.Read(sb, 0, (int)fr.Length);
                fr.Close();
                txt = System.Text.Encoding.UTF8.GetString(sb);
                return txt;
            }
            catch (IOException ee)
            {
                Debug.Log("读取失败 " + ee);
                return null;
            }
        }
        else
        {
            return txt;
        }
    }

    public void Close()
    {
        // Does not abort the thread; the worker leaves its loop at the next chunk, and the
        // download ends through errorBack unless the file was already complete.
        isStop = true;
    }
}
