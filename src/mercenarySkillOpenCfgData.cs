using System.Collections.Generic;

/// <summary>
/// Keyed by a mercenary's star level; id is the number of skills it may carry.
/// </summary>
public class mercenarySkillOpenCfgData : BaseData
{
    public int starLevel;
    public int id;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        starLevel = ReadInt("starLevel");
        id = ReadInt("id");
    }

    public override int getId()
    {
        return starLevel;
    }
}
