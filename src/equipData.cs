/*
 * Fills one equipment table row from its string columns, each field from the column of the same
 * name, through the base class readers, and returns id as the row's key.
 */
using System.Collections.Generic;

/// <summary>
/// Row of the equipment table; prof 0 fits every profession.
/// </summary>
public class equipData : BaseData
{
    public int id;
    public string name;
    public int level;
    public int quality;
    public int part;
    public int prof;
    public int forgeSmeltNeed;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        level = ReadInt("level");
        quality = ReadInt("quality");
        part = ReadInt("part");
        prof = ReadInt("prof");
        forgeSmeltNeed = ReadInt("forgeSmeltNeed");
    }

    public override int getId()
    {
        return id;
    }
}
