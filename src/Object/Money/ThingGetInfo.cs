/*
 * Item records: ThingGetInfo groups a user's ThingInfo entries, and ThingConfigerInfo describes an
 * item kind by tid. getTime and endTime start as the string "0".
 */
using System.Collections.Generic;

public class ThingGetInfo
{
    public long uid;
    public long tid;
    public List<ThingInfo> infos = new List<ThingInfo>();
}
public class ThingInfo
{
    public int tid;
    public long uid;
    public long count;
    public long allCount;
    public string getTime = "0";
    public string endTime = "0";
}

public class ThingConfigerInfo
{
    public int tid;
    public string name;
    public string typeName;
    public string description;
    public bool isSingle;
    public int canUse;
    public int valid;
}
