/*
 * Frames socket traffic as a 4-byte length, written in BitConverter's byte order, followed by that
 * many UTF-8 bytes. A caller receives straight into data at startIndex, with RemainSize bytes of
 * room. It then passes the byte count to ReadMessage, which hands every complete body to the
 * callback.
 */
using System;
using System.Text;

/// <summary>
/// socket消息的分包与粘包处理：每个包 = 4字节长度（小端int，内容的字节数）+ UTF-8的json文本
/// </summary>
public class Message
{
    public byte[] data = new byte[1024];
    public int startIndex = 0; //缓冲区里已有的字节数

    public int RemainSize
    {
        get { return data.Length - startIndex; }
    }

    /// <summary>
    /// 收到newDataAmount个新字节后，解析出所有完整的包
    /// </summary>
    public void ReadMessage(int newDataAmount, Action<string> processDataCallback)
    {
        if (newDataAmount <= 0) throw new Exception("连接已断开"); //对方关闭连接时收到0字节
        startIndex += newDataAmount;
        while (startIndex >= 4)
        {
            int count = BitConverter.ToInt32(data, 0);
            if (count < 0) throw new Exception("消息长度错误 " + count);
            if (4 + count > data.Length)
            {
                //包比缓冲区大，扩容后继续接收
                Array.Resize(ref data, Math.Max(4 + count, data.Length * 2));
                // The partial bytes stay in place, and after the next receive the loop reads the
                // same header again. Example: with a 1024-byte buffer and a header of 3000, the
                // buffer grows to 3004.
                return;
            }
            if (startIndex < 4 + count) return;
            string s = Encoding.UTF8.GetString(data, 4, count);
            startIndex -= 4 + count;
            // The rest of the bytes move down before the callback runs, so the next header is
            // again at offset 0.
            Array.Copy(data, 4 + count, data, 0, startIndex);
            processDataCallback(s);
        }
    }

    public void Clear()
    {
        startIndex = 0;
    }

    public static byte[] PackData(string data)
    {
        byte[] body = Encoding.UTF8.GetBytes(data);
        byte[] ret = new byte[4 + body.Length];
        BitConverter.GetBytes(body.Length).CopyTo(ret, 0);
        body.CopyTo(ret, 4);
        return ret;
    }
}
