/*
 * One config row describing a role. initData reads each column from the string row through the
 * base class's ReadInt and ReadString, and getId exposes the id column. CreateRoleContent uses the
 * prof column to build its job description language keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class roleData : BaseData
{
    public int id;
    public int prof;
    public int level;
    public int exp;
    public string name;
    public string skills;
    public string pic;
    public string icon;


    public override void initData(Dictionary<string, string> item)
    {
        base.initData(item);
        id = ReadInt("id");
        prof = ReadInt("prof");
        level = ReadInt("level");
        exp = ReadInt("exp");        
        name = ReadString("name");
        skills = ReadString("skills");
        pic = ReadString("pic");
        icon = ReadString("icon");
    }

    public override int getId()
    {
        return id;
    }
}
