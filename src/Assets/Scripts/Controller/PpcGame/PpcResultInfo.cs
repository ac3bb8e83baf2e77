/// <summary>
/// Field-only holder of five long amounts: selfBet, SelfWin, bankerBet, bankerWin and reallyWin.
/// </summary>
public class PpcResultInfo
{
	public long selfBet;

	public long SelfWin;

	public long bankerBet;

	public long bankerWin;

	public long reallyWin;
}
