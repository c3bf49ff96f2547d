/*
 * Applies a skill bag sync packet. It deserializes HPSkillInfo and stores its three id lists in
 * SkillModel under _PRE[1] to _PRE[3] plus the role id. It then announces the change through both
 * the PureMVC notification and the REFRESH_ROLE dispatcher event, which SkillUIContent uses to
 * rebuild its rows. Failures are logged, and the loading indicator is ended either way.
 */
using System;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using ProtoBuf;
public class SkillSyncCommand : MacroCommand
{
	public static string LOADING_NAME = "SkillSyncCommand";

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet _pack = notification.Body as Packet;
		System.IO.Stream _stream = _pack.generateStream();
		
		try
		{
			Skill.HPSkillInfo _skillInfo = ProtoBuf.Serializer.Deserialize<Skill.HPSkillInfo>(_stream);
			
			List<int> _skillIds1 = _skillInfo.skillId1;
			List<int> _skillIds2 = _skillInfo.skillId2;
			List<int> _skillIds3 = _skillInfo.skillId3;
			int _roleId = _skillInfo.roleId;
				
			SkillModel _skillModel = ModelManager.Instance.GetModel<SkillModel>();
			// Each bag list replaces any earlier list stored under the same key.
			_skillModel.updataRoleSkill( SkillCommand._PRE[1]+_roleId ,_skillIds1);
			_skillModel.updataRoleSkill( SkillCommand._PRE[2]+_roleId ,_skillIds2);
			_skillModel.updataRoleSkill( SkillCommand._PRE[3]+_roleId ,_skillIds3);
			
			SendNotification( SkillNotifications.ROLE_SKILLS_CHANGED );

			ModelManager.Instance.kDispatcher.Dispach( RoleModel.REFRESH_ROLE );
		}
		catch( Exception ex )
		{
			UnityEngine.Debug.LogError(ex);
		}
		
		LoadingMCManager.Instance.EndLoading (LOADING_NAME);
	}
}
