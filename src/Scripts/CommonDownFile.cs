/*
 * Downloads a file from a fixed URL into the persistent data folder, resuming from whatever a
 * .temp file already holds. StartDown works out the file names, makes sure the temp file exists,
 * opens it and takes its length as the resume offset. It then starts DownFileStart, which asks the
 * server for the bytes from that offset on through a custom download handler. When the reply is
 * accepted, the temp file is copied to the final name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class DownFile : MonoBehaviour
{
    public string url = "http://game.example:85/AssetBundles/dagong.apk";


    //下载显示提示
    public Text textbox;

    private string[] URLStr; // 建立临时数组存储截取过的url
    private string FileName;// 准备截取文件名
    private string TempFilePath;// 临时下载路径
    private string CompleteFilePath;// 下载完成路径
    public static int startcount;
    public static Stream fs;
    void Start()
    {
        StartCoroutine(StartDown());
    }
    public IEnumerator StartDown()
    {
        // 将url分割
        URLStr = url.Split('/');
        // 截取URL中最后出现'/'分隔符及其之后的内容
        FileName = URLStr[URLStr.Length - 1];
        // filepath
        TempFilePath = Application.persistentDataPath + "/" + FileName + ".temp";
        // For the default url the name is "dagong.apk", so the temp file is dagong.apk.temp and
        // the final file is dagong.apk in the same folder.
        CompleteFilePath = Application.persistentDataPath + "/" + FileName;

        // 临时文件存在
        if (File.Exists(TempFilePath))
            CommonController.ShowMessage("已有", 2f);
        else
        {
            CommonController.ShowMessage("创建", 2f);
            File.Create(TempFilePath).Close();
        }
        // Retries every 0.2 s until the temp file can be opened for writing; an open failure is
        // ignored and retried, so this loop keeps going while the file stays unopenable.
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            try
            {
                fs = File.OpenWrite(TempFilePath);
                CommonController.ShowMessage("创建成功", 2f);
                
            }
            catch (Exception)
            {
                continue;
            }
            break;
        }
        CommonController.ShowMessage("111", 2f);
        // The existing length is the resume offset: a 300-byte temp file makes the request start
        // at byte 300.
        startcount = (int)fs.Length;
        int indexA = (int)fs.Length;


        byte[] infosss = new byte[indexA];

        fs.Close();
        fs.Dispose();
        // Rewriting the file's own bytes at offset 0 leaves its content unchanged and leaves fs
        // open, positioned at its end.
        infosss = File.ReadAllBytes(TempFilePath);
        fs = File.OpenWrite(TempFilePath);
        fs.Write(infosss, 0, infosss.Length);
        Debug.Log(indexA);
        // 开始下载文件
        StartCoroutine(DownFileStart(indexA));

    }


    /// <summary>
    /// 开始下载文件
    /// </summary>
    /// <returns>The file start.</returns>
    /// <param name="StartIndex">开始位置</param>
    IEnumerator DownFileStart(int StartIndex = 0)
    {
        // 建立连接
        var www = new UnityWebRequest(url, "GET");
        //使用Chunked Transfer Encoding分段传输
        www.chunkedTransfer = true;
        //释放
        www.disposeDownloadHandlerOnDispose = true;
        //请求指定范围的字节
        www.SetRequestHeader("Range", "bytes=" + StartIndex.ToString() + "-");

        MyDownloadHandler a = new MyDownloadHandler(TempFilePath, textbox);
        www.downloadHandler = a;
        yield return www.SendWebRequest();
  
        Debug.LogError("完成");
        // 请求成功 : [0, 299]
        if (string.IsNullOrEmpty(www.error))
        {
            // 206 means the server honoured the Range header; a plain 200 carries the whole body
            // and is accepted only when nothing was downloaded before. Any other code, or an
            // error, falls through to the log below.
            if (www.responseCode == 206 || (www.responseCode == 200 && StartIndex == 0))
            {
                if (File.Exists(TempFilePath) && File.Exists(CompleteFilePath))
                    File.Delete(CompleteFilePath);

                // Copies the temp file to the final name after deleting an older copy; the temp
                // file itself is kept.
                byte[] s = File.ReadAllBytes(TempFilePath);
                File.WriteAllBytes(CompleteFilePath, s);
                yield break;
            }
        }
        Debug.Log(www.responseCode + ":" + www.error);
    }
}
