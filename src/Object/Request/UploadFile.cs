/*
 * Upload response: fileCount and an error string next to a list of per-file name, size, url and a
 * long fullPath.
 */
using System.Collections.Generic;

public class UploadFileInfos
{
    public long fileCount;
    public List<UploadFileInfo> infos = new List<UploadFileInfo>();
    public string error = "";
}
public class UploadFileInfo
{
    public string fileName;
    public long fileSize;
    public string url;
    public long fullPath;
}
