using System.Collections.Generic;

/// <summary>
/// Tip for one day of the new-player login activity; keyed by the day.
/// </summary>
public class activityDayLoginData : BaseData
{
    public int id;
    public string desc;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        desc = ReadString("desc");
    }

    public override int getId()
    {
        return id;
    }
}
