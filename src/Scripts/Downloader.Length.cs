/*
 * Sends a HEAD request and returns the Content-Length, which is -1 when the header is absent. Any
 * exception, including a non-HTTP URL that leaves request null, is logged and gives -1.
 */
using System;
using System.Net;
using UnityEngine;

public partial class Downloader
{
    //获取远程文件总长（HEAD 请求的 Content-Length），用于断点续传；出错返回 -1
    public static long GetLength(string url)
    {
        try
        {
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "HEAD";
            // using disposes the response before the length is returned.
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                return response.ContentLength;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("获取文件大小失败 " + url + "  " + e.Message);
            return -1;
        }
    }
}
