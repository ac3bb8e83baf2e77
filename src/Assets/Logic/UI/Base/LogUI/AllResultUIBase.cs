/*
 * Copies text to the clipboard on Android, captures the full screen to a JPEG in persistent
 * storage, reads files into byte arrays and pads player names into fixed-width columns. Copying is
 * two-step: CopyResult stores the text in a field, and a short coroutine later passes that field
 * to the platform call. The screenshot and the upload read and write the same file path, test.jpg
 * under Application.persistentDataPath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public abstract class AllResultUIBase : WindowBase {
    private string content;
    private string address = "https://www.baidu.com/";

    /// <summary>
    /// The coroutine reads the field only after its delay, so a second call within that delay
    /// changes the text that both pending copies use.
    /// </summary>
    public void CopyResult(string str) {
        content = str;
        StartCoroutine(WaitCopy());
    }

    IEnumerator WaitCopy() {
        yield return new WaitForSeconds(0.01f);
        Debug.Log(content);
        ONClickCopy();
    }

    private void ONClickCopy() {
        try {
            // The Windows editor copies nothing. Other platforms besides Android fall through too.
            // In each of these cases the success message is still shown.
            if (Application.platform == RuntimePlatform.WindowsEditor) { } else if (Application.platform ==
                                                                                    RuntimePlatform.Android) {
                AndroidJavaClass o = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = o.GetStatic<AndroidJavaObject>("currentActivity");
                // The current Android activity must expose a CopyClip method taking the string.
                // Otherwise the call throws, and the catch shows the failure message.
                jo.Call("CopyClip", content);
            }

            CommonController.ShowMessage("复制成功", 2f);
        } catch (System.Exception e) {
            CommonController.ShowMessage("复制失败", 2f);
            Debug.Log(e);
        }
    }

    public IEnumerator WaitPrintScreen() {
        yield return StartCoroutine(CaptureByRect(new Rect(0, 0, Screen.width, Screen.height),
            Application.persistentDataPath + "/test.jpg"));
    }

    IEnumerator CaptureByRect(Rect mRect, string mFileName) {
        // ReadPixels reads from the active render target, so the capture waits until the frame has
        // finished rendering.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D((int) mRect.width, (int) mRect.height, TextureFormat.RGB24, false);
        texture.ReadPixels(mRect, 0, 0);
        texture.Apply();
        byte[] bytes = texture.EncodeToJPG();
        // Each capture overwrites the same test.jpg.
        File.WriteAllBytes(mFileName, bytes);
        yield return texture;
        CommonController.ShowMessage("截图成功，正在分享，请勿操作", 2f);
    }

    private IEnumerator WaitShare(string openGroupId) {
        WWW www = new
            WWW("http://game.example/API/Game_SaveImg.ashx", GetFileData(Application.persistentDataPath + "/test.jpg")); 
        yield return www;
        try {
            if (string.IsNullOrEmpty(www.error)) {
                Debug.Log("上传img成功");
                Debug.Log("http://game.example" + www.text);
                yield break;
            } else {
                Debug.Log(www.error);
                CommonController.ShowMessage("上传图片出错 " + www.error, 2f);
            }
        } catch (System.Exception) {
            Debug.LogError("出错:" + www.error);
            throw;
        }
    }

    /// <summary>
    /// 根据路径获取图片为二进制
    /// </summary>
    /// <param name="fileUrl"></param>
    /// <returns></returns>
    protected byte[] GetFileData(string fileUrl) {
        // The stream is opened outside the try, so a missing file throws to the caller. Only read
        // errors inside the try return null.
        FileStream fs = new FileStream(fileUrl, FileMode.Open, FileAccess.Read);
        try {
            byte[] buffur = new byte[fs.Length];
            fs.Read(buffur, 0, (int) fs.Length);
            return buffur;
        } catch (System.Exception e) {
            Debug.LogError(e.Message);
            return null;
        } finally {
            if (fs != null) {
                //关闭资源
                fs.Close();
            }
        }
    }

    public string GetNameByLength(string name) {
        string str = name;
        Debug.Log(name + "    " + ByteLength(name));
        // If the name is wider than 12 units, it is cut to six characters. For example, seven CJK
        // characters measure 14, so only the first six are kept. The padding to 12 counts
        // characters, not width units.
        if (ByteLength(name) > 12) {
            str = name.Substring(0, 6);
        }

        return string.Format("{0,-12}", str) + "\t";
    }

    public int ByteLength(string str) {
        // In little-endian UTF-16, each code unit counts one for its low byte and one more if its
        // high byte is nonzero. For "a中" the bytes are 61 00 2D 4E, which gives 1 + 0 + 1 + 1 = 3.
        var s = System.Text.Encoding.Unicode.GetBytes(str);
        int length = 0;
        for (int i = 0; i < s.GetLength(0); i++) {
            if (i % 2 == 0)
                length++;
            else if (s[i] > 0)
                length++;
        }

        return length;
    }
}
