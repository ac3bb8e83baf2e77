/*
 * Downloads url into a temporary file under the persistent data path when the component starts,
 * and renames it to the complete path at the end. It resumes from the temporary file's current
 * length with an HTTP Range request. httpDownFile opens the file and response streams, sizes the
 * buffer and reads the first chunk. A background thread running GoThread then writes each chunk
 * and reads the next until a read returns 0, the length request returns 0, stopDown is set or an
 * error is caught. The rename runs only when the loop was not stopped and no exception was caught.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Net;

using UnityEngine;

namespace DownLoadHttp
{
    public class HttpDownLoad : MonoBehaviour
    { //文件续传的起始位置
        long lStartPos = 0;
        //文件流
        System.IO.Stream fs;
        System.IO.Stream ns;//网络流

        /// <summary>
        /// Bytes read into nbytes but not yet written; 0 ends GoThread's loop.
        /// </summary>
        int nReadSize = 0;
        int oncebytes = 1024*1000;//一次读取的字节数

        byte[] nbytes = new byte[1024];
        //要下载的文件尺寸
        long fileLength = 0;
        //已经下载的长度
        long downLength = 0;
        //是否停止下载
        public static bool stopDown = false;
        //临时文件路径
        string TempFilePath="";
        //完整路径
        string CompleteFilePath="";

        public string url = "http://dldir1.qq.com/qqfile/qq/QQ8.9.4/21593/QQ8.9.4.exe";
        void StartThread()
        {
            Thread t = new Thread(new ThreadStart(GoThread));
            t.IsBackground = true;
            t.Start();
        }

        void GoThread()
        {
            bool stopped = false;
            try
            {
            // Each pass writes the chunk read earlier before reading the next, so the first chunk,
            // read in httpDownFile, is written here.
            while (nReadSize > 0)
            {
                if (stopDown)
                {
                    stopped = true;
                    break;
                }
                // A fresh length request is sent per chunk; 0 ends the loop as finished and still
                // allows the rename, while -1 from a failed request does not end it.
                long dy = getDownLength(url);
                if (dy == 0)
                {
                    print("完成");
                    stopDown = true;
                    break;
                }

                downLength += nReadSize;
                print(downLength);
                fs.Write(nbytes, 0, nReadSize);
                nReadSize = ns.Read(nbytes, 0, oncebytes);
            }
            }
            catch (Exception e)
            {
                Debug.LogError("下载出错  " + e);
                stopped = true;
            }
            fs.Close();//关闭文件流
            fs.Dispose();//释放文件资源
            ns.Close();
            ns.Dispose();
            //重命名文件
            if (!stopped && File.Exists(TempFilePath))
            {
                if (!File.Exists(CompleteFilePath))
                {
                    File.Move(TempFilePath, CompleteFilePath);
                }
                else
                {
                    // File.Move throws when the destination exists, so the older complete file is
                    // deleted first.
                    File.Delete(CompleteFilePath);
                    File.Move(TempFilePath, CompleteFilePath);
                }
            }
        }

        // Use this for initialization
        void Start()
        {
            TempFilePath = Application.persistentDataPath + "/myqqtmp";
            CompleteFilePath = Application.persistentDataPath + "/myqq.apk";
            fileLength = 0;
            downLength = 0;
            // The flag is static, so a stop from an earlier download is cleared before this one
            // starts.
            stopDown = false;
            httpDownFile(url, TempFilePath);//下载文件
        }

        //获取下载长度
        public long getDownLength(string url)
        {
            try
            {
                HttpWebRequest myRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                HttpWebResponse httpWebResponse = (HttpWebResponse)myRequest.GetResponse();
                long length = httpWebResponse.ContentLength;//关闭前取长度
                httpWebResponse.Close();
                return length;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return -1;
            }
        }


        //开始续传http文件
        public void httpDownFile(string url, string fileName)
        {
            fs = null;
            ns = null;
            fileLength = getDownLength(url);
            print(fileLength);
            // With no positive length nothing is opened and no thread starts.
            if (fileLength > 0)
            {
                //------------------------判断续传文件位置------------------------
                if (File.Exists(fileName))
                {
                    print("已有，准备下载");
                    //文件流
                    this.fs = File.OpenWrite(fileName);
                    //获取文件现在的长度
                    this.lStartPos = downLength = fs.Length;
                    //获取需要续传的位置
                    print( this.lStartPos);
                    print( (int)(downLength * 100 / fileLength));
                    // A temporary file that is already complete is closed and the method returns
                    // without starting the thread, so no rename happens on this path.
                    if (downLength == fileLength)
                    {
                        this.fs.Close();
                        this.fs.Dispose();
                        return;
                    }
                    // File.OpenWrite starts at position 0, so seeking lStartPos from the current
                    // position moves to the end of the bytes already on disk.
                    this.fs.Seek(lStartPos, SeekOrigin.Current);
                }
                else //新下载
                {
                    //创建空的文件
                    this.fs = new FileStream(fileName, FileMode.Create);
                    //获取现在的文件的下载长度
                    this.lStartPos = 0;
                    print("不存在准备下载");

                }


                //--------------------------开始续传网络文件-------------
                HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                // Requests only the bytes after those already on disk.
                if (lStartPos > 0)
                {
                    //通过续传的位置设置网络续传
                    httpWebRequest.AddRange((int)lStartPos);
                }
                //获取网络流
                this.ns = httpWebRequest.GetResponse().GetResponseStream();
                //读取流
                nbytes = new byte[oncebytes];
                //读取的字节数
                nReadSize = 0;
                //开始读取
                nReadSize = ns.Read(nbytes, 0, oncebytes);
                // Started last because GoThread uses fs, ns, nbytes and nReadSize without checking
                // them.
                StartThread();
            }

        }
    }
}
