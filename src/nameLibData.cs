using System.Collections.Generic;

/// <summary>
/// One part list for random names; value is a JSON array of strings.
/// </summary>
public class nameLibData : BaseData
{
    public int id;
    public string value;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        value = ReadString("value");
    }

    public override int getId()
    {
        return id;
    }
}
