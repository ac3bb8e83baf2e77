/// <summary>
/// One round's record: a time string, the amount bet and the amount returned.
/// </summary>
public class SHZRecordInfo {
	public string time;
	public double bet;
	public double win;
}
