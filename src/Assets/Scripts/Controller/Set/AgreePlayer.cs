/// <summary>
/// Exposes PlayerBaseInfo data under other names: uid through an int cast, agree over
/// applyDissolve, nickname over nickName, headimage over headUrl.
/// </summary>
public class AgreePlayer : PlayerBaseInfo
{
	public new int uid { get { return (int)base.uid; } set { base.uid = value; } }

	public int agree { get { return applyDissolve; } set { applyDissolve = value; } }

	public string nickname { get { return nickName; } set { nickName = value; } }

	public string headimage { get { return headUrl; } set { headUrl = value; } }
}
