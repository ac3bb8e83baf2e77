public partial class DownLoad
{
    //远程文件总长，出错返回 -1（同 Downloader.GetLength）
    public static long GetLength(string url)
    {
        // Just forwards to Downloader.GetLength, with no logging or retry of its own.
        return Downloader.GetLength(url);
    }
}
