/*
 * Data holder: a belong id and a bind-prize list that starts empty.
 */
using System.Collections.Generic;

//绑定推荐人
public class BindInfo
{
    public long belong;
    public List<PrizeInfo> bindPrize = new List<PrizeInfo>();
}
