/// <summary>
/// Field-only record of one player's uid, nickname, head, score and a set of integer counters; it
/// carries no logic.
/// </summary>
public class MJAllResultData
{
	public string head;

	public string nickname;

	public int score;

	public int mingang;

	public int angang;

	public int dianpao;

	public int hu;

	public int uid;

	public int zimo;

	public int fangzhu;

	public int fafenType;

	public int fafenChip;
}
