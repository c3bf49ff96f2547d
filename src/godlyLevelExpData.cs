using System.Collections.Generic;

/// <summary>
/// Exp of one godly star level for the first (exp) and second (exp2) attribute; keyed by level.
/// </summary>
public class godlyLevelExpData : BaseData
{
    public int level;
    public int exp;
    public int exp2;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        level = ReadInt("level");
        exp = ReadInt("exp");
        exp2 = ReadInt("exp2");
    }

    public override int getId()
    {
        return level;
    }
}
