/*
 * One row of the activity list table. DataManager builds it from a config row, initData reads the
 * id, name and desc columns, and getId gives the key the table is stored under.
 */
using System.Collections.Generic;

/// <summary>
/// Entry of the activity list.
/// </summary>
public class ActivityMainItemData : BaseData
{
    public int id;
    public string name;
    public string desc;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        desc = ReadString("desc");
    }

    public override int getId()
    {
        return id;
    }
}
