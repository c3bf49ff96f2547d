/*
 * One skill row used both in the skill lineup and in the skill change pop-up, with isChangeItem
 * choosing between the two. Lineup rows are filled by initData and raise add and move-up events on
 * the dispatcher. Change rows are filled by initChangeSkillData and raise tick requests through
 * SKILL_CHANGE_SELECT, after which the owning pop-up calls setChangeItemStatus back.
 * changeItemStatus gates every status change, and the pop-up reads changeToggle when saving.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour
{
		public GameObject UnlockObj;
		public GameObject LockObj;

		public GameObject UnSelectedObj ;
		public GameObject SelectedObj ;
		
		UILabel sort;
		UILabel skillName;
		UILabel costMp;
		UILabel skillDesc;
		UISprite skillIcon;
		UISprite skillIconBg ;
		UISprite moveUpIcon;
		UIButton moveUpBtn;
		UILabel lockDes;

		private int sortValue;
		
		//是否替换技能
		private bool canChangeSkill;
		private bool changeItemStatus ;
		public bool changeToggle;
		
		public bool isChangeItem;
	
		public Skill.SkillInfo skillInfo;
		private int skillId;
		
		// Use this for initialization
		void Awake ()
	    {
				// Change rows skip these lookups, so sort, lockDes and the move-up parts stay null
				// and initData must not be called on them.
				if( ! isChangeItem )
				{
			 		 sort = transform.Find("Unlock/Sort").GetComponent<UILabel>();
					 lockDes = transform.Find("LockDesc").GetComponent<UILabel>();
			 		 moveUpIcon = transform.Find("Unlock/MoveUpBtn").GetComponent<UISprite>();
			 		 moveUpBtn = transform.Find("Unlock/MoveUpBtn").GetComponent<UIButton>();
				}
		
				skillIcon = transform.Find("Unlock/skill_pic/SkilIcon").GetComponent<UISprite>();
				skillIconBg = transform.Find("Unlock/skill_pic/SkilIconBg").GetComponent<UISprite>();
				
				skillName = transform.Find("Unlock/txt/name").GetComponent<UILabel>();
				costMp = transform.Find("Unlock/txt/costMp").GetComponent<UILabel>();
				skillDesc = transform.Find("Unlock/txt/desc").GetComponent<UILabel>();
	    }
		
		//共用一个子项，根据上锁和解锁让相应控制界面显示和隐藏。
		static int[] levels = new int[]{ 5,15,25,35};

		/// <summary>
		/// skillId -1 marks a locked slot whose caption uses levels[_sort], so _sort must be 0 to
		/// 3. An id not found in SkillModel, such as 0, marks an empty open slot where
		/// onAddBtnClick is allowed.
		/// </summary>
		public void initData(int skillId,int _sort)
		{
			sortValue = _sort;
					
			if(skillId != -1)
			{
					this.skillId = skillId;
					
					SkillModel skillModel = ModelManager.Instance.GetModel<SkillModel>();
					this.skillInfo = skillModel.getSkillById(skillId);
					
					if( this.skillInfo != null)
					{
						canChangeSkill = false;
						
						LockObj.active = false;
						UnlockObj.active = true;
						
						skillData data = DataManager.Instance.GetData<skillData>(skillInfo.itemId);
						// Takes the part after the first '/' and cuts it at the first '.'; for
						// example, "skill/fire.png" gives "fire".
						skillIcon.spriteName = data.icon.Split(new char[]{ '/' })[1].Split(new char[]{'.'})[0] ;
						skillName.text = data.name ;
						costMp.text = "[00d7ff]消耗MP" + data.costMP ;
						skillDesc.text = data.desc;
						// The sort label is shown 1-based.
						sort.text = (_sort +1 ).ToString ();
						lockDes.text = string.Empty ;
						
						// The first slot gets its own move-up sprite, matching onMoveUpClick
						// ignoring slot 0.
						if(sortValue == 0)
						{
							moveUpIcon.spriteName = "btn_118";
							moveUpBtn.normalSprite = "btn_118" ;
						}
						else
						{
							moveUpIcon.spriteName = "btn_117";
							moveUpBtn.normalSprite = "btn_117" ;
						}
					}
					else
					{
						canChangeSkill = true;
						UnlockObj.active = false;
						LockObj.active = false;
						
						lockDes.text = "已开启新技能空间";
					}
			}
			else
			{
				canChangeSkill = false;
				
				UnlockObj.active = false;
				LockObj.active = true;
				
			
				lockDes.text = levels[sortValue] + "级\n开放";
					
			}
		}
		
		public void initChangeSkillData( Skill.SkillInfo _skillInfo, bool _status , int _level , int _index)
		{
			sortValue = _index;
			this.skillInfo = _skillInfo;
			// itemId is the skill table key; for locked rows it is the only field set.
			int _skillId = _skillInfo.itemId;
			
			skillData data = DataManager.Instance.GetData<skillData>(_skillId);
			skillIcon.spriteName = data.icon.Split(new char[]{ '/' })[1].Split(new char[]{'.'})[0] ;
			skillName.text = data.name ;
			costMp.text = "[00d7ff]消耗MP" + data.costMP ;
			skillDesc.text = data.desc;

			int _limitData = data.levelLimit ; 
			// The row unlocks when the table limit is at most the given level or star value;
			// otherwise it shows its limit in red and the tick area is hidden.
			if( _limitData <= _level)
			{
				changeItemStatus = true ;
				SelectedObj.SetActive( _status );
				changeToggle = _status;

			}
			else
			{
				// Ids above 1000 get the star caption; all others get the level caption.
				if( 1000 < _skillId )
				{
					costMp.text = "[ff0000]" + _limitData + "星开放";
				}
				else
				{
					costMp.text = "[ff0000]" + _limitData + "级开放";
				}
				SelectedObj.transform.parent.gameObject.SetActive(false);
				// With changeItemStatus false, setChangeItemStatus and onChangeSelect do nothing
				// for this row.
				changeItemStatus = false;
			}
		}

		/// <summary>
		/// _status is the wanted state. With _capOnly, only the cap state is refreshed and the tick
		/// stays as it is. changeToggle always ends up mirroring SelectedObj.
		/// </summary>
		public void setChangeItemStatus( bool _status ,bool _capOnly )
		{
			if( ! changeItemStatus  )
			{
				return ;
			}

			if( _capOnly )
			{
				// An item that is ticked, or whose _status is true, only hides UnSelectedObj and
				// returns before changeToggle is reassigned.
				if( changeToggle || _status ) 
				{
					UnSelectedObj.active = false;
					return ;
				}

				SelectedObj.active = false;
				UnSelectedObj.active = true;
			}
			else
			{
				if( _status )
				{
					SelectedObj.active = true;
				}
				else
				{
					SelectedObj.active = false;
				}

				UnSelectedObj.active = true;
			}

			changeToggle = SelectedObj.active;
		}

		public void onChangeSelect()
		{
			if( changeItemStatus )
			{
				KEventArgs _param = new KEventArgs();
				_param.data["index"] = sortValue ;
				// Asks for the opposite state; the pop-up decides whether to apply it and then
				// calls setChangeItemStatus.
				_param.data["status"]= ! changeToggle;
				ModelManager.Instance.kDispatcher.Dispach( SkillCommand.SKILL_CHANGE_SELECT,_param );
			}
		}
		
		public void onMoveUpClick()
		{
			// Slot 0 cannot move up; other slots ask SkillUIContent to move them to srcOrder - 1.
			if( sortValue == 0)
			{
				return;
			}
			
			KEventArgs _param = new KEventArgs();
			_param.data["skillId"] = skillId ;
			_param.data["srcOrder"]= sortValue ;
			ModelManager.Instance.kDispatcher.Dispach( SkillCommand.SKILL_CHANGE_ORDER,_param);
			
		}
		
		public void onAddBtnClick()
		{
            // Only empty open slots set up by initData open the change pop-up.
            if(canChangeSkill)
            {
				ModelManager.Instance.kDispatcher.Dispach( SkillCommand.SKILL_CHANGE_POP );
            }
		}
}
