using System.Collections.Generic;

/// <summary>
/// Total recharge (gold) needed for one VIP level; keyed by the level.
/// </summary>
public class vipPrivilegeData : BaseData
{
    public int level;
    public int gold;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        level = ReadInt("level");
        gold = ReadInt("gold");
    }

    public override int getId()
    {
        return level;
    }
}
