/*
 * Keeps synced skill records in a flat list, plus each skill bag's id list keyed by a _PRE prefix
 * and the role id. getSkilsByRoleId filters the records by role, while getSkillsByRoleId returns a
 * bag's id list by its string key.
 */
using System.Collections.Generic;
public class SkillModel : BaseModel 
{
	List<Skill.SkillInfo> skillList = new List<Skill.SkillInfo>();
	
	//技能表记录技能ID
	Dictionary<string,List<int>> roleSkills = new Dictionary<string, List<int>> ();

	public static string SKILL_INFO_SYNC_M = "SKILL_INFO_SYNC_M";
	public void addSkill( Skill.SkillInfo skill)
	{
		skillList.Add (skill);
	}

	//通过roleId获取当前角色的所有技能
	public List<Skill.SkillInfo> getSkilsByRoleId( int _roleId )
	{
		List<Skill.SkillInfo> _infos = new List<Skill.SkillInfo>();
		int len = skillList.Count;
		for( int i =0 ; i < len; i ++)
		{
			if( _roleId == skillList[i].roleId )
			{
				_infos.Add( skillList[i]);
			}
		}
		return _infos ;
	}

	public Skill.SkillInfo getSkillById( int id)
	{
		int len = skillList.Count;
		for( int i =0 ; i < len; i ++)
		{
			if(id == skillList[i].id)
			{
				// If the same id was added more than once, the first match wins.
				return skillList[i];
			}
		}
		return null;
	}

	public void updataRoleSkill( string _roleId , List<int> _ids )
	{
		if( roleSkills.ContainsKey( _roleId ) )
		{
			roleSkills[_roleId] = _ids;
		}
		else
		{
			roleSkills.Add( _roleId , _ids );
		}
	}

	public List<int> getSkillsByRoleId( string _roleIdStr)
	{
		if( roleSkills.ContainsKey(_roleIdStr) )
		{
			// Returns the stored list instance itself, not a copy.
			return roleSkills[_roleIdStr];
		}

		// Null when that bag was never synced.
		return null;
	}
}
