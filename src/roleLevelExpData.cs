using System.Collections.Generic;

/// <summary>
/// Exp needed at one role level; keyed by the level.
/// </summary>
public class roleLevelExpData : BaseData
{
    public int level;
    public int exp;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        level = ReadInt("level");
        exp = ReadInt("exp");
    }

    public override int getId()
    {
        return level;
    }
}
