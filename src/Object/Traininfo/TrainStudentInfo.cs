/// <summary>
/// Person records for clubs: the base holds pindex and name, and TrainPersonInfo adds club, phone,
/// uid, sex and counters. The teacher, student and kc-student classes each extend TrainPersonInfo,
/// so all of them carry those fields.
/// </summary>
public class TrainPersonBaseInfo
{
    public long pindex;
    public string name;
}
public class TrainPersonInfo :TrainPersonBaseInfo
{
    public int clubid;
    public string phoneNum="";
    public int pos;
    public long uid;
    public string sex;
    public int ksCount;
    public int haveUse;
    public int signCount;
    public int askLeaveCount;
}

public class TrainTeacherInfo :TrainPersonInfo
{
    public string specialty;
    public string lv="";
    public string mark="";
}

public class TrainStudentInfo : TrainPersonInfo
{
    public int nowState;
    /// <summary>
    /// Stored next to the parent1 and parent2 name and phone strings, which start empty.
    /// </summary>
    public long p1uid;
    public long p2uid;
    public string birth="";
    public string tfrom="";
    public string nowSchool="";

    public string parent1 = "";
    public string parent1Phone = "";
    public string parent2 = "";
    public string parent2Phone = "";
}

public class TrainKCStudentInfo : TrainPersonInfo
{
    /// <summary>
    /// Adds kcindex, tying this person entry to one kc record.
    /// </summary>
    public int kcindex;
}
