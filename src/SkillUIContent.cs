/*
 * Lineup panel showing four skill slots of the main role's selected bag, with three tab buttons
 * switching between bag types 1 to 3. show subscribes to the add, reorder and role refresh events
 * and opens bag 2. init rebuilds the slots from SkillModel and counts the filled ones. The change
 * pop-up is opened with the open slot count as its cap. Reorder requests are sent as a packet, and
 * a later REFRESH_ROLE event reruns init with the current bag.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUIContent : KUIContent 
{
		public GameObject skillItemObj;
		public GameObject skillGrid ;
		
		public UIScrollView scrollview ;
		public UIGrid Grid;
		List<SkillItem> itemList;
	
	    /// <summary>
	    /// Number of slots built on each init, whatever the bag length.
	    /// </summary>
	    public static int MAX_LINEUP_COUNT = 4;
	
		int skillType;
		/// <summary>
		/// Length of the bag's id list; passed to the change pop-up as its cap.
		/// </summary>
		int openSkillNum ;
		/// <summary>
		/// Count of non-zero ids in the bag.
		/// </summary>
		int hasOpenNum;
	
		RoleModel rolemodel ;
	
		public UISprite[] btnMenuS;
		public UIButton[] btnMenuB;

		UILabel skillDesc;
		
		void Awake()
		{
			base.Awake();
			skillDesc = transform.Find("down/SkillDesc").GetComponent<UILabel>();
		}

		public override void show()
		{
			if(itemList == null)
			{
				itemList = new List<SkillItem>();
			}
	
			if( rolemodel == null)
			{
				rolemodel = ModelManager.Instance.GetModel<RoleModel>();
			}

			ModelManager.Instance.kDispatcher.AddEventListener(SkillCommand.SKILL_CHANGE_POP,onChangeSkill);
			ModelManager.Instance.kDispatcher.AddEventListener(RoleModel.REFRESH_ROLE,onSkillRoleRefresh);
			ModelManager.Instance.kDispatcher.AddEventListener(SkillCommand.SKILL_CHANGE_ORDER ,onSkillChangeOrder);
			init(2);
		}
		
		public override void hide()
		{
			ModelManager.Instance.kDispatcher.RemoveEventListener(SkillCommand.SKILL_CHANGE_POP,onChangeSkill);
			ModelManager.Instance.kDispatcher.RemoveEventListener(RoleModel.REFRESH_ROLE,onSkillRoleRefresh);
			ModelManager.Instance.kDispatcher.RemoveEventListener(SkillCommand.SKILL_CHANGE_ORDER ,onSkillChangeOrder);
		}

		void onSkillRoleRefresh(KBaseEvent<string,KEventArgs> args)
		{
			init ( skillType );
		}
	
		void initBtnMenu( int _type )
		{
			for( int i = 0 ; i < 3 ; i ++ )
			{
				if( _type == ( i + 1 ) )
				{
					btnMenuS[i].spriteName = "btn_105";
					btnMenuB[i].normalSprite="btn_105";
				}
				else
				{
					btnMenuS[i].spriteName = "btn_106";
					btnMenuB[i].normalSprite="btn_106";
				}
			}

			// descArr is indexed by _type - 1, so _type must be 1 to 3.
			skillDesc.text = DataManager.Instance.parseLanSymbol(descArr[_type - 1]);
		}

		//1[进攻]，2[行动],3[防守] 图片类型
		static string [] descArr = new string [] {"@Explain1","@Explain2","@Explain3"};
		
		void init(int _type)
		{
			skillType = _type;
			initBtnMenu ( skillType );
			hasOpenNum = 0;

			int _roleId = rolemodel.mainRole.roleId;
			
			SkillModel skillModel = ModelManager.Instance.GetModel<SkillModel>();
			List<int> _skillsByRoleId = null ;
			switch( skillType )
			{
				case 1: //进攻
					_skillsByRoleId = skillModel.getSkillsByRoleId( SkillCommand._PRE[1]+_roleId ) ;
					break ;
				
				case 2: //行动
					_skillsByRoleId = skillModel.getSkillsByRoleId( SkillCommand._PRE[2]+_roleId ) ;
					break ;
				
				case 3: //防守
					_skillsByRoleId = skillModel.getSkillsByRoleId( SkillCommand._PRE[3]+_roleId ) ;
					break ;
			}
			
			// A bag that was never synced leaves the existing slots as they are.
			if( _skillsByRoleId == null ) 
			{
				openSkillNum = 0;
				return;
			}

			int _viewCel = itemList.Count;
			openSkillNum = _skillsByRoleId.Count;
			for (int i = 0; i < MAX_LINEUP_COUNT; i++)
			{
				SkillItem item ;
				if( i < _viewCel)
				{
					item = itemList[i] ;
				}
				else
				{
					GameObject _itemObj = NGUITools.AddChild(skillGrid.gameObject,skillItemObj);
					_itemObj.transform.localScale = new Vector3(1f,1f,1f);
					_itemObj.transform.localPosition = new Vector3(0,0,0);
					_itemObj.name = i.ToString();
					item = _itemObj.GetComponent<SkillItem>();
					itemList.Add(item);
				}
				
				
				// Ids within the bag length fill slots, and an id of 0 counts as an empty open
				// slot. For example, bag [12, 0] gives openSkillNum 2 and hasOpenNum 1, with skill
				// 12 in slot 0, an addable slot 1, and locked slots 2 and 3.
				if( i < openSkillNum )
				{
					if( _skillsByRoleId[i] != 0 ) 
					{
						hasOpenNum ++;
					}
					item.initData(_skillsByRoleId[i],i);
				}
				else
				{
					item.initData(-1,i);
				}
			}
			
			// Asks the grid to lay out the rows again after items were added or changed.
			Grid.repositionNow = true;
		}


		void onChangeSkill(KBaseEvent<string,KEventArgs> args)
		{
			onChangeSkillBtnClick();
		}

		void onSkillChangeOrder(KBaseEvent<string,KEventArgs> args)
		{
			int skillId =  (int)args.data.Get ("skillId");
			int srcOrder =  (int)args.data.Get ("srcOrder");
			
			Skill.HPSkillChangeOrder _skillChange = new Skill.HPSkillChangeOrder();
			_skillChange.roleId = rolemodel.mainRole.roleId;
			_skillChange.skillId = skillId ;
			_skillChange.srcOrder = srcOrder ;
			// Moves the skill one place up; SkillItem never sends slot 0.
			_skillChange.dstOrder = srcOrder - 1;
			_skillChange.skillBagId = skillType;
			
			PacketManager.getInstance().sendProto(4003,_skillChange);
						
		}

		public void onActBtnClick()
		{
			init( 2 );
		}

		public void onDefBtnClick()
		{
			init( 3 );
		}
		
		public void onGjBtnClick()
		{
			init(1);
		}
		
        public void onChangeSkillBtnClick()
        {
            // These keys must match the ones ChangeSkillUIContent.show reads; no ROLEINFO is set,
            // so the pop-up uses the main role.
            GameObject obj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ChangeSkill], false);
            Params param = new Params();
            param.Set("skillnum", openSkillNum);
            param.Set("skiltype", skillType);
            param.Set("hasopennum", hasOpenNum);
            UIManager.Instance.PopUI(obj, param);
        }
		
		public void onSkillSpecialBtnClick()
		{
			// Shows a fixed notice and does nothing else.
			NoticeManager.Instance.PushNoticeList( new List<string>{ "功能暂未开放，敬请期待！"} ) ;
		}
}
