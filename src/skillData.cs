using System.Collections.Generic;

/// <summary>
/// Row of the skill table; icon is a path such as "skill/s101.png".
/// </summary>
public class skillData : BaseData
{
    public int id;
    public string name;
    public string desc;
    public string icon;
    public int levelLimit;
    public int profLimit;
    public int costMP;

    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        name = ReadString("name");
        desc = ReadString("desc");
        icon = ReadString("icon");
        levelLimit = ReadInt("levelLimit");
        profLimit = ReadInt("profLimit");
        costMP = ReadInt("costMP");
    }

    public override int getId()
    {
        return id;
    }
}
