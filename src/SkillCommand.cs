/*
 * Deserializes an HPSkillInfoSync from the notification's Packet and appends each SkillInfo to
 * SkillModel. _PRE holds the prefixes that, joined with a role id, key the three skill bags.
 */
using System;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using ProtoBuf;
public class SkillCommand : MacroCommand {

	public static string LOADING_NAME = "SkillCommand";

	//技能替换的弹出窗口
	public static string SKILL_CHANGE_POP  =  "SKILL_CHANGE_POP" ;
	
	//技能替换具体技能事件
	public static string SKILL_CHANGE_SELECT = "SKILL_CHANGE_SELECT";

	//技能排序
	public static string SKILL_CHANGE_ORDER = "SKILL_CHANGE_ORDER";
	
	/// <summary>
	/// Index 0 is unused and indexes 1 to 3 match bag types; for example, bag 2 of role 42 is keyed
	/// "s242".
	/// </summary>
	public static string[]_PRE = new string[4]{string.Empty,"s1","s2","s3"};
	
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet _pack = notification.Body as Packet;
		System.IO.Stream _stream = _pack.generateStream();
		
		try
		{
			Skill.HPSkillInfoSync _skillInfoSync = ProtoBuf.Serializer.Deserialize<Skill.HPSkillInfoSync>(_stream);
			SkillModel _skillModel = ModelManager.Instance.GetModel<SkillModel>();
			// addSkill appends, so earlier entries are kept rather than replaced.
			foreach(Skill.SkillInfo _skill in _skillInfoSync.skillInfos)
			{
				_skillModel.addSkill(_skill);
			}
		}
		catch(Exception)
		{
				
		}
		// Runs even when deserializing fails, since the exception is swallowed above.
		LoadingMCManager.Instance.EndLoading (LOADING_NAME);
	}
}
