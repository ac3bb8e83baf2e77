public class AgreePlayer : PlayerBaseInfo
{
	public int uid;

	public int agree;

	public string nickname;

	public string headimage;
}
