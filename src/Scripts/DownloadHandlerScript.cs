/*
 * Streams a UnityWebRequest download through a preallocated 200 KB buffer. Each chunk is written
 * to DownFile.fs and counted, and the optional Text shows downloaded and total kilobytes.
 * ReceiveContentLength records the size and resets the label. CompleteContent closes DownFile.fs,
 * so that stream must be open before the request starts.
 */
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 自定义的DH
/// </summary>
public class MyDownloadHandler : DownloadHandlerScript
{
    //下载进度条
    public Text DownProgress;
    //临时下载路径
    public string TempFilePath;

    private int ContentLength;
    private int DownedLength;
    public MyDownloadHandler(string FilePath, Text progress)
        : base(new byte[102400 * 2])
    {
        DownProgress = progress;
        TempFilePath = FilePath;
    }


    /// <summary>
    /// Data received.
    /// </summary>
    /// <returns><c>true</c>, if received was  datad, <c>false</c> otherwise.</returns>
    /// <param name="data">Data.</param>
    /// <param name="dataLength">Data length.</param>
    protected override bool ReceiveData(byte[] data, int dataLength)
    {
        if (data == null || data.Length < 1)
        {
            Debug.Log("LoggingDownloadHandler :: ReceiveData - received a null/empty buffer");
            // Returning false makes Unity abort the request.
            return false;
        }
// Only the first dataLength bytes are valid, because the buffer is reused between calls.
DownFile.fs.Write(data, 0, dataLength);
        DownedLength += dataLength;
        //进度
        if (DownProgress != null)
        {
            // DownFile.startcount is added to both figures. The division by 1024 is integer
            // division done before the float cast, so 1536 bytes shows "1.0KB".
            DownProgress.text =
                        ((float)((DownedLength + DownFile.startcount) / 1024)).ToString("0.0") + "KB/" + ((float)((ContentLength + DownFile.startcount) / 1024)).ToString("0.0") + "KB";
            
        }
        return true;
    }
    /// <summary>
    /// Completes the content.
    /// </summary>
    protected override void CompleteContent()
    {
        // 关闭文件流
        DownFile.fs.Close();
        DownFile.fs.Dispose();
        
        Debug.Log("LoggingDownloadHandler :: CompleteContent - DOWNLOAD COMPLETE!");
    }

    protected override void ReceiveContentLength(int contentLength)
    {
        ContentLength = contentLength;
        DownProgress.text = ("0" + "KB/" + ((float)(ContentLength / 1024)).ToString("0.0") + "KB");
    }

}
