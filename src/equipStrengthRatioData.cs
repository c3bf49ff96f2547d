using System.Collections.Generic;

/// <summary>
/// Strengthening ratio for one value (id) of one factor (type: 1 strength, 2 quality, 3 level,
/// 4 part); keyed by type * 1000 + id.
/// </summary>
public class equipStrengthRatioData : BaseData
{
    public int type;
    public int id;
    public float ratio;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        type = ReadInt("type");
        id = ReadInt("id");
        ratio = ReadFloat("ratio");
    }

    public override int getId()
    {
        return type * 1000 + id;
    }
}
