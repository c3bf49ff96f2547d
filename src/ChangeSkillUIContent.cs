/*
 * Pop-up that lets the player choose which skills go into one skill bag of a role, with a cap on
 * how many may be ticked. show reads the bag type, cap and current count from its Params,
 * subscribes to SKILL_CHANGE_SELECT, and builds one SkillItem per skill row of the role's
 * profession. Tick requests from the items come back through onChangeSkillSelect, which updates
 * the hasOpenNum count and refreshes every item. onSaveBtnClick sends the ticked ids and closes.
 * hide unsubscribes and drops the item list, so show must run again before the list is used.
 */
using System.Collections.Generic;
using UnityEngine;


public class ChangeSkillUIContent : KUIContent 
{
	/// <summary>
	/// Items are reused by index across init calls; after hide the next show starts from an empty
	/// list and creates fresh item objects.
	/// </summary>
	List<SkillItem> itemList;
	public GameObject skillGrid;
	public GameObject skillItemObj;
	public UIPanel scrollPanel;

	/// <summary>
	/// Cap on ticked skills, passed in by the caller as its open slot count.
	/// </summary>
	int skillNum;
	int skillType;
	/// <summary>
	/// Number of skills currently ticked; onChangeSkillSelect keeps it between 0 and skillNum.
	/// </summary>
	int hasOpenNum;

	UILabel changeDesc;

	RoleModel rolemodel;
	Player.RoleInfo roleInfo; 
	
	void Awake()
	{
		base.Awake ();
		changeDesc = transform.Find ("Container/Desc").GetComponent<UILabel> ();
	}
	
	public override void show( Params param)
	{
		base.show (param);
		
		if (itemList == null) {
						itemList = new List<SkillItem>();
				}
		
		// These keys match the ones SkillUIContent.onChangeSkillBtnClick sets.
		skillNum = (int)param.Get ("skillnum");
		skillType =  (int)param.Get ("skiltype");
		hasOpenNum = (int)param.Get("hasopennum");
		// ROLEINFO is optional; without it the main role is used.
		roleInfo = param.Get ("ROLEINFO") as Player.RoleInfo;
		if( roleInfo == null )
		{
			roleInfo = GetModel<RoleModel>().mainRole;
		}

		ModelManager.Instance.kDispatcher.AddEventListener (SkillCommand.SKILL_CHANGE_SELECT,onChangeSkillSelect);

		init ();
	}
	
	public override void hide()
	{
		ModelManager.Instance.kDispatcher.RemoveEventListener (SkillCommand.SKILL_CHANGE_SELECT,onChangeSkillSelect);
		itemList.Clear ();
		itemList = null;
	}
	
	void init()
	{

		SkillModel skillmodel = ModelManager.Instance.GetModel<SkillModel> ();
		rolemodel = ModelManager.Instance.GetModel<RoleModel> ();

		List<Skill.SkillInfo> skillInfos = skillmodel.getSkilsByRoleId(roleInfo.roleId);
		List<int> changeSkills = null;
		int roleStarLv = 0 ;

		// The main role's bag is chosen by skillType and its unlocks are gated by level; any other
		// role always uses bag 1 and is gated by star level.
		if (roleInfo.roleId == rolemodel.mainRole.roleId) 
		{
			switch( skillType )
			{
			case 1: //进攻
				changeSkills = skillmodel.getSkillsByRoleId( SkillCommand._PRE[1] + roleInfo.roleId ) ;
				break ;
				
			case 2: //行动
				changeSkills = skillmodel.getSkillsByRoleId( SkillCommand._PRE[2] + roleInfo.roleId ) ;
				break ;
				
			case 3: //防守
				changeSkills = skillmodel.getSkillsByRoleId( SkillCommand._PRE[3] + roleInfo.roleId ) ;
				break ;
			}

			roleStarLv = roleInfo.level ;
			changeDesc.text = GetLangValueByParams("@ReplaceSkillTex" ,new string[]{ roleInfo.level.ToString(), changeSkills.Count.ToString() });
			
			// With an empty bag list the pop-up closes at once instead of building items.
			if( changeSkills.Count == 0)
			{
				NoticeManager.Instance.PushNoticeList( new List<string>{ "5级开启更换技能！"} ) ;
				this.onClose() ;
				return ;
			}
		}
		else
		{
			changeSkills = skillmodel.getSkillsByRoleId( SkillCommand._PRE[1] + roleInfo.roleId ) ;
			roleStarLv = roleInfo.starLevel ;
			mercenarySkillOpenCfgData openData = DataManager.Instance.GetData<mercenarySkillOpenCfgData>(roleStarLv);
			int i = 0 ;
			// Walks down from the star level until a config row exists; for example, star 7 with
			// rows only at 5 and 10 ends on row 5.
			while( openData == null )
			{
				i++ ;
				openData = DataManager.Instance.GetData<mercenarySkillOpenCfgData>(roleStarLv-i);
			}
			
			// The row's id is shown as the number of open skills.
			int openSkillNum = openData.id ;
			changeDesc.text = GetLangValueByParams("@ReplaceMercenarySkillTex" ,new string[]{ roleInfo.starLevel.ToString(),openSkillNum.ToString()});
		}

		int _viewCel = itemList.Count;
		List<skillData> skillDatas = GetSkillDatasByProf (roleInfo.prof);
		int skillDatasLen = skillDatas.Count;
		
		for( int i = 0 ; i < skillDatasLen ; i ++ )
		{	
			SkillItem item  ;
			if( i < _viewCel)
			{
				item = itemList[i] ;
			}
			else
			{
				GameObject _itemObj = NGUITools.AddChild(skillGrid.gameObject,skillItemObj);
				_itemObj.transform.localScale = new Vector3(1f,1f,1f);
				_itemObj.name = i.ToString();
				item = _itemObj.GetComponent<SkillItem>();
				itemList.Add(item);
			}

			bool _status = false ;
			// skillDatas is sorted by levelLimit and paired with skillInfos by index, so the
			// role's skill list needs an entry for every unlocked data row.
			if( skillDatas[i].levelLimit <= roleStarLv )
			{
				for( int j = 0 ; j < changeSkills.Count ; j ++ ) 
				{
					// A skill starts ticked when its id is already in the bag list.
					if( skillInfos[i].id == changeSkills[j] )
					{
						_status = true;
						break ;
					}
				}

				item.initChangeSkillData(skillInfos[i],_status,roleStarLv,i) ;
				// When the count has reached the cap, unticked items show UnSelectedObj; otherwise
				// UnSelectedObj is hidden on every item.
				if( hasOpenNum == skillNum)
				{
					item.setChangeItemStatus( false,true );
				}
				else
				{
					item.setChangeItemStatus ( true,true ) ;
				}
			}
			else
			{
				// Locked rows get a blank SkillInfo carrying only the table id;
				// initChangeSkillData then disables them, so later status calls ignore them.
				Skill.SkillInfo info = new Skill.SkillInfo();
				info.itemId = skillDatas[i].id ;
				item.initChangeSkillData( info ,false,roleStarLv,i) ;
			}
		}

		UIPanel panel = transform.GetComponent<UIPanel> ();
		// Keeps the scroll panel one depth above this panel so it draws on top.
		scrollPanel.depth = panel.depth + 1;
	}

	void onChangeSkillSelect(KBaseEvent<string,KEventArgs> args)
	{

		int itemIndex =  (int)args.data.Get ("index");
		bool status = (bool)args.data.Get ("status");
		
		// A tick applies only below the cap, and an untick only above zero; for example, with
		// skillNum 3 and hasOpenNum 3 a tick request changes nothing.
		if (status)
		{
			if( hasOpenNum < skillNum)
			{
				hasOpenNum++;
				itemList[itemIndex].setChangeItemStatus(status,false);
			}
		}
		else
		{
			if( hasOpenNum > 0)
			{
				hasOpenNum--;
				itemList[itemIndex].setChangeItemStatus(status,false);
			}							
		}
		
		// After the single item changes, every item's cap state is refreshed; this also overrides
		// the UnSelectedObj state that the item call just set.
		int _viewCel = itemList.Count;
		for (int i = 0; i < _viewCel; i++)
		{
			if(hasOpenNum == skillNum )
			{
				itemList[i].setChangeItemStatus(false,true);
			}
			else
			{
				itemList[i].setChangeItemStatus(true,true);
			}
		}
	}


	public void onSaveBtnClick()
	{
		int itemLen = itemList.Count;
		Skill.HPSkillCarry _skillCarry = new Skill.HPSkillCarry();
		for( int i = 0 ; i < itemLen ; i ++ )
		{
			if (itemList[i].changeToggle)
			{
				_skillCarry.skillId.Add( itemList[i].skillInfo.id );
			}
		}

		// An empty selection is sent as a single 0 id.
		if( _skillCarry.skillId.Count == 0)
		{
			_skillCarry.skillId.Add( 0 );
		}
		_skillCarry.roleId = roleInfo.roleId ;
		_skillCarry.skillBagId = skillType;

		PacketManager.getInstance().sendProto(4001,_skillCarry);
		// Uses the same loading name that SkillSyncCommand passes to EndLoading after it applies a
		// skill sync packet.
		LoadingMCManager.Instance.StartLoading (SkillSyncCommand.LOADING_NAME);
		onClose ();
	}
	
	public void onClose()
    {
        UIManager.Instance.HidePop(gameObject, true);	
    }

	/// <summary>
	/// Filters skill rows by profLimit, then orders them ascending by levelLimit with an exchange
	/// sort; for example, limits 15, 5, 10 become 5, 10, 15. Rows with equal limits may change
	/// their relative order.
	/// </summary>
	public List<skillData> GetSkillDatasByProf( int prof )
	{
		Dictionary<int, BaseData> _dicSkillDatas = dataManager.GetAllData<skillData> ();
		List<skillData> _skillDatas = new List<skillData>();
		skillData _skillData = null;
		foreach( KeyValuePair<int, BaseData> pair  in _dicSkillDatas)
		{
			_skillData = pair.Value as skillData;
			if( _skillData.profLimit == prof )
			{
				_skillDatas.Add( _skillData );
			}
		}
		
		int _len = _skillDatas.Count ;
		skillData _temp = null;
		for( int i = 0 ; i < _len ; i ++ )
		{
			for( int j = i + 1 ; j < _len ; j ++ )
			{
				if( _skillDatas[j].levelLimit < _skillDatas[i].levelLimit )
				{
					_temp = _skillDatas[j];
					_skillDatas[j] = _skillDatas[i];
					_skillDatas[i] = _temp;
				}
			}
		}
		
		return _skillDatas ;
	}
}
