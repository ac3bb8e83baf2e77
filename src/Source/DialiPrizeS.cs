/*
 * Wheel data: a use count, the prize slots and earlier winners. DialPrize and DialRecord share the
 * prizeType and count fields. Lists start empty, not null.
 */
using System.Collections.Generic;

//转盘信息
public class DialiPrizeS
{
    public int use;
    public List<DialPrize> dialprizes = new List<DialPrize>();
    public List<DialRecord> record = new List<DialRecord>();
}

public class DialPrize
{
    public int index;
    public int prizeType; //0红包 1金币
    public long count;
}

public class DialRecord
{
    public string name;
    public int prizeType;
    public long count;
}
