/*
 * Downloads a file on a background thread into savePath, resuming from the bytes already on disk
 * by requesting a byte range. Progress is published as a 0 to 1 fraction in progress. The thread
 * calls callBack when the full length is on disk and errorBack otherwise, and both run on the
 * download thread, not the main thread. Close sets a flag that is checked between 16 KB chunks.
 * The value from GetLength is used as the total length, and -1 is treated as an error.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Threading;
using System.Net;
using System;

public partial class Downloader
{
    public float progress { get; private set; }

    public bool isDone { get; private set; }

    private Thread thread;

    //供外部中断线程
    private bool isStop = false;

    public void DownLoad(string url, string savePath, Action callBack, Action errorBack)
    {
        // Reset so that a download stopped by Close can be started again.
        isStop = false;

        //检查目录状态
        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }

        //文件存储位置
        string filePath = savePath + "/" + Application.productName + GameManager.ins.date + ".apk";

        //构建下载线程
        thread = new Thread(
            () =>
            {
                // OpenOrCreate keeps any earlier partial file, and its length becomes the resume
                // offset.
                FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                //已下载的大小
                long downloadedLength = fs.Length;
                Stream s = null;
                try
                {
                //获取文件总长
                long totalLength = GetLength(url);
                //如果已下载长度小于文件总长，则继续下载
                if (downloadedLength < totalLength)
                {
                    // Example: with 400,000 of 1,000,000 bytes on disk, writing resumes at byte
                    // 400,000, the request asks for bytes from 400,000 onward, and progress starts
                    // from 0.4 and rises with each chunk.
                    fs.Seek(downloadedLength, SeekOrigin.Begin);
                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                    //指定数据段
                    request.AddRange((int)downloadedLength);
                    s = request.GetResponse().GetResponseStream();
                    byte[] buff = new byte[16 * 1024];
                    int bytesRead = s.Read(buff, 0, buff.Length);
                    while (bytesRead > 0)
                    {
                        //下载途中被手动中断
                        if (isStop)
                        {
                            // Breaking here leaves progress below 1, so the check after the try
                            // reports the stop through errorBack.
                            break;
                        }

                        fs.Write(buff, 0, bytesRead);
                        downloadedLength += bytesRead;
                        //赋值下载大小
                        progress = (float)downloadedLength / (float)totalLength;
                        bytesRead = s.Read(buff, 0, buff.Length);
                    }
                    Debug.Log(" 完成 ");
                    s.Close();
                    s.Dispose();
                }
                else if (totalLength != -1)
                {
                    // The file is already complete on disk, or longer than the total, so nothing
                    // is requested.
                    progress = 1;
                }
                //文件异常
                else if (totalLength == -1)
                {
                    // A length is never below -1, so a total of -1 always skips the first branch,
                    // ends here, and then goes to errorBack.
                    progress = 0;
                }
                }
                catch (Exception e)
                {
                    // On any exception both streams are closed and only errorBack is called.
                    Debug.LogError(e);
                    if (s != null)
                    {
                        s.Close();
                    }
                    fs.Close();
                    if (errorBack != null)
                    {
                        errorBack();
                    }
                    return;
                }
                Debug.Log("下载完成 " + progress.ToString());
                fs.Close();
                fs.Dispose();

                // progress is exactly 1 when the bytes on disk equal the total or the file was
                // already complete; any other value goes to errorBack.
                if (progress == 1)
                {
                    isDone = true;
                    Debug.Log("完成   " + callBack);
                    if (callBack != null)
                    {
                        callBack();
                    }
                }
                else
                {
                    Debug.LogError("下载出错  " + progress.ToString());
                    errorBack();
                }
              
            }
            );
        thread.IsBackground = true;
        thread.Start();
    }

    //中断下载线程
    public void Close()
    {
        // The flag is read only between chunks, so a Read already in progress finishes before the
        // stop takes effect.
        isStop = true;
    }
}
