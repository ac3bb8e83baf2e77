/// <summary>
/// Entry extending UserShowInfo with fuid as an int, a url, a time and the post index kept as a
/// string.
/// </summary>
public class Post_GetSelfBeLikeInfo : UserShowInfo
{
    public int fuid;
    public string url;
    public string time;
    public string pindex;
}
