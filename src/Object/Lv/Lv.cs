/*
 * Data shapes for level play: per-subject score and progress records, per-subject question maps,
 * and collected, wrong and practice question entries. The two Player classes pair their index
 * entries with full QuesTionInfo details. Every list and dictionary starts empty, so callers can
 * add to them without creating them first.
 */
using System.Collections.Generic;

public class SubjectCGInfo
{
    public long uid;
    public int subject;
    /// <summary>
    /// A stored total that nothing here recomputes from infos.
    /// </summary>
    public int count;//总分
    public List<GKInfo> infos = new List<GKInfo>();
    /// <summary>
    /// Internal, so it is hidden from code outside this assembly.
    /// </summary>
    internal List<int> progress = new List<int>();
}

public class SubjectGQInfo
{
    public int subject;
    /// <summary>
    /// Maps an int key to a list of ints; lvques has the same shape and is also internal, while
    /// lvGQ has that shape too but is public.
    /// </summary>
    internal Dictionary<int, List<int>> gqques = new Dictionary<int, List<int>>();
    internal Dictionary<int, List<int>> lvques = new Dictionary<int, List<int>>();
    public Dictionary<int, List<int>> lvGQ = new Dictionary<int, List<int>>();
    public List<Practice> lvProgress = new List<Practice>();
    public List<Practice> gqProgress = new List<Practice>();
}
public class Practice
{
    public int lg;
    public int ac;
    public int ec;
    public int rc;
}
public class GKInfo
{
    public int i;
    public int gk;
    public int s;
    public int a;
    public int r;
}

public class PlayerCGCollect
{
    /// <summary>
    /// Set separately from infos and is not derived from infos.Count, so the two can differ.
    /// </summary>
    public int allCount;
    public List<CGCollectInfo> infos=new List<CGCollectInfo>();
    public long uid;
    public List<QuesTionInfo> questions = new List<QuesTionInfo>();
}
public class CGCollectInfo
{
    public long uid;
    public int index;
    public string time;
}

/// <summary>
/// Same layout as PlayerCGCollect, but with CGErrorInfo entries, which add lv and atype.
/// </summary>
public class PlayerCGError
{
    public int allCount;
    public List<CGErrorInfo> infos = new List<CGErrorInfo>();
    public long uid;
    public List<QuesTionInfo> questions = new List<QuesTionInfo>();
}
public class CGErrorInfo
{
    public long uid;
    public int index;
    public int lv;
    public string time;
    public int atype;
}

/// <summary>
/// Holds the same fields as CGErrorInfo plus gq.
/// </summary>
public class PracticeInfo
{
    public long uid;
    public int index;
    public int lv;
    public int gq;
    public string time;
    public int atype;
}
