/// <summary>
/// Submission record with author details, content, time and ip; bindex is internal.
/// </summary>
public class BookmarkInfo
{
    internal int bindex;
    public string fullName;
    public int age;
    public string school;
    public string content;
    public string btime;
    public string ip;
}
