/*
 * Drives the main screen's header and shortcut buttons. It fills level, currency, VIP, name and
 * experience-bar displays from the role and player models, and turns hint markers on the notice,
 * mail, gift, smelt, login-reward and first-recharge buttons on or off as dispatcher events
 * arrive. Awake finds child objects by path, subscribes to events, opens the system-notice popup
 * and sends three startup requests. Later, show and hide add and remove the mail and login-reward
 * listeners, and each click handler either pops a UI prefab through UIManager or sends a
 * CHANGE_SCENE notification carrying a scene id.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainPage : BaseUIContent
{
	public UILabel goldLabel;

	public UILabel dimondLabel;

	public UILabel levelLabel;

	public UILabel vipLabel;

	public UILabel nameLabel;

	/// <summary>
	/// Found by path in Awake; UpdateView sets its value to current exp over the exp required at
	/// the current level.
	/// </summary>
	private UISlider expBar;

	private UISprite JobIcon;

	private List<UIToggle> toggleList;

	public GameObject NewGiftHand;

	public UILabel firstRechargeDiscount;

	public GameObject firstgift;

	private List<Reward.RewardItem> firstRechargeGiftInfo;

	private UIButton noticeButton;

	private GameObject noticeHint;

	private UIButton mailButton;

	private GameObject mailHint;

	private UIButton giftButton;

	private GameObject giftHint;

	/// <summary>
	/// Assigned outside this code; HintUtility tracks it under the FirstClickSmelt key, and the
	/// first smelt click hides it.
	/// </summary>
	public GameObject smeltHint;

	/// <summary>
	/// Awake makes it visible, and after that the status flag of each first-recharge icon event
	/// sets its visibility.
	/// </summary>
	private GameObject firstRechargeIcon;

	private void Awake()
	{
		this.toggleList = new List<UIToggle>();
		this.toggleList.Add(transform.Find("middle_buttons/teamwork").GetComponent<UIToggle>());
		this.expBar = transform.Find("Head_buttons/info2/exp/bg").GetComponent<UISlider>();
		// Attribute refreshes reuse UpdateView, so every label and the exp bar are redrawn on each
		// refresh.
		ModelManager.Instance.AddModelListenner("ConsumCommand.ATTRIBUTE_REFRASH", this.UpdateView);
		ModelManager.Instance.kDispatcher.AddEventListener(DailyGiftPanel.MissionUpdata, this.ShowGiftHint);
		ModelManager.Instance.kDispatcher.AddEventListener(MailModel.MAIL_REFRESH, this.ShowMailHint);
		ModelManager.Instance.kDispatcher.AddEventListener(RechargeCommand.FIRST_RECHARGE_ICON, this.firstRechargeShow);
		ModelManager.Instance.kDispatcher.AddEventListener(RewardCommand.FIRST_RECHARGE_GIFT, this.CheckFirstGiftShowState);
		// Find and FindChild resolve slash-separated paths under this transform; if a child is
		// renamed, the lookup returns null and the following GetComponent or .gameObject throws
		// here, before any click handler is wired.
		this.noticeButton = transform.FindChild("Head_buttons/buttons_s/PublicNoticeBtn").GetComponent<UIButton>();
		this.noticeHint = this.noticeButton.transform.FindChild("new_mc").gameObject;
		this.mailButton = transform.FindChild("button_s/youjian").GetComponent<UIButton>();
		this.mailHint = this.mailButton.transform.FindChild("new_mc").gameObject;
		// Mail and gift hints start hidden and only their refresh events turn them on; the notice
		// hint's state is left to HintUtility.
		this.mailHint.gameObject.SetActive(false);
		this.giftButton = transform.FindChild("Head_buttons/buttons_s/Gift").GetComponent<UIButton>();
		this.giftHint = this.giftButton.transform.FindChild("new_mc").gameObject;
		this.giftHint.gameObject.SetActive(false);
		this.firstRechargeIcon = transform.Find("Head_buttons/buttons_s/FirstRecharge").gameObject;
		// Each string key ties a hint to a first-click record, and HideHint later uses the same
		// key, so the two must match.
		HintUtility.InitializeHint(this.noticeHint, "FirstClickNotice");
		HintUtility.InitializeHint(this.smeltHint, "FirstClickSmelt");
		UIEventListener.Get(this.noticeButton.gameObject).onClick = this.OnNoticeButtonClick;
		UIEventListener.Get(this.mailButton.gameObject).onClick = this.OnMailButtonClick;
		UIEventListener.Get(this.giftButton.gameObject).onClick = this.OnGiftButtonClick;
		// The new-player gift hand shows only while the role is level 3 or lower and HasStep(1)
		// returns -1; for example, a level 2 role with HasStep(1) == -1 shows it, but a level 4
		// role does not.
		if (GetModel<RoleModel>().mainRole.level <= 3 && GuideManager.Instance.HasStep(1) == -1)
		{
			GameUtil.UpdateActive2Object(this.NewGiftHand, true);
		}
		else
		{
			GameUtil.UpdateActive2Object(this.NewGiftHand, false);
		}
		GameUtil.UpdateActive2Object(this.firstRechargeIcon, true);
		// The system notice popup opens each time this page runs Awake, with no params.
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.SystemNotice], false);
		UIManager.Instance.PopUI(popupObj, null);
		ModelManager.Instance.kDispatcher.AddEventListener("SHOW_LOGIN_REWARDS_NEW_MC", this.showLoginRewardsNewMc);
		ModelManager.Instance.kDispatcher.AddEventListener("NEW_PLAYER_ACT_TIPS", this.showNewPlayerActTips);
		// Called once directly, with null, so the day-login tip is filled without waiting for its
		// event.
		this.showNewPlayerActTips(null);
		PacketManager.getInstance().sendProto(16003, null);
		PacketManager.getInstance().sendProto(16005, null);
		Activity.HPAccLoginInfo content = new Activity.HPAccLoginInfo();
		PacketManager.getInstance().sendProto(81601, content);
	}

	/// <summary>
	/// Ignores its argument, which is why Awake can call it with null.
	/// </summary>
	private void showNewPlayerActTips(KBaseEvent<string, KEventArgs> args)
	{
		int registDay = GetActivityCommand.registDay;
		// Only registration days 1 to 8 have a tip. For example, registDay 3 loads the day-3
		// activityDayLoginData row and shows its desc, while 0 or 9 leaves the label's text
		// unchanged.
		if (0 < registDay && registDay < 9)
		{
			activityDayLoginData data = DataManager.Instance.GetData<activityDayLoginData>(registDay);
			transform.Find("button_s/DayLoginTips").GetComponent<UILabel>().text = data.desc;
		}
	}

	public void CheckFirstGiftShowState(KBaseEvent<string, KEventArgs> args)
	{
		// The (bool) unboxing cast needs a boxed bool under "status", so the sender must always
		// set this key.
		bool active = (bool)args.data.Get("status");
		this.firstgift.SetActive(active);
	}

	private void ShowGiftHint(KBaseEvent<string, KEventArgs> args)
	{
		// The as-cast gives null when itemlist is absent or is another type, and that case falls
		// through to hiding the hint.
		List<Mission.HPMissionInfo> list = args.data.Get("itemlist") as List<Mission.HPMissionInfo>;
		if (list != null)
		{
			// The hint turns on at the first mission whose tag is true and returns early; an empty
			// or all-untagged list hides it.
			foreach (Mission.HPMissionInfo current in list)
			{
				if (current.tag == true)
				{
					this.giftHint.gameObject.SetActive(true);
					return;
				}
			}
		}
		this.giftHint.gameObject.SetActive(false);
	}

	private void ShowMailHint(KBaseEvent<string, KEventArgs> args)
	{
		// Reads the mail model instead of the event payload, so the result is the same whatever
		// args holds, including null.
		MailModel model = ModelManager.Instance.GetModel<MailModel>();
		// Only reward mails count: three reward mails show the hint, zero hides it.
		if (model.getRewardMailSize() > 0)
		{
			this.mailHint.gameObject.SetActive(true);
		}
		else
		{
			this.mailHint.gameObject.SetActive(false);
		}
	}

	private void OnNoticeButtonClick(GameObject go)
	{
		// Marks the notice hint as clicked under the same key set in Awake, then opens the notice
		// popup with an empty Params.
		HintUtility.HideHint(this.noticeHint, "FirstClickNotice", false, string.Empty, string.Empty);
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice], false);
		Params param = new Params();
		UIManager.Instance.PopUI(popupObj, param);
	}

	private void OnMailButtonClick(GameObject go)
	{
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.MailView], false);
		UIManager.Instance.PopUI(popupObj, null);
	}

	private void OnGiftButtonClick(GameObject go)
	{
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.DailyGiftUI], false);
		UIManager.Instance.PopUI(popupObj, null);
	}

	private void Update()
	{
	}

	public override void show()
	{
		// Re-adds listeners that hide removed; the HasEventListener guards stop a repeated show
		// from registering them twice.
		if (!ModelManager.Instance.kDispatcher.HasEventListener("SHOW_LOGIN_REWARDS_NEW_MC", this.showLoginRewardsNewMc))
		{
			ModelManager.Instance.kDispatcher.AddEventListener("SHOW_LOGIN_REWARDS_NEW_MC", this.showLoginRewardsNewMc);
		}
		if (!ModelManager.Instance.kDispatcher.HasEventListener(MailModel.MAIL_REFRESH, this.ShowMailHint))
		{
			ModelManager.Instance.kDispatcher.AddEventListener(MailModel.MAIL_REFRESH, this.ShowMailHint);
		}
		// If basic player info is not loaded yet, UpdateView waits for the UserInfoAssmebli_M
		// model event; otherwise it runs at once with null args, which it ignores.
		if (!ModelManager.Instance.GetModel<PlayerBasicInfoModel>().IsInit)
		{
			ModelManager.Instance.AddModelListenner("UserInfoAssmebli_M", this.UpdateView);
		}
		else
		{
			this.UpdateView(null);
		}
	}

	private void showLoginRewardsNewMc(KBaseEvent<string, KEventArgs> args)
	{
		// Status 0 hides the whole login-rewards button, 1 keeps the button but hides its new_mc
		// hint, and any other value, such as 2, shows the hint.
		int status = (int)args.data.Get("loginNewMcStatus");
		GameObject target;
		if (status == 0)
		{
			target = transform.Find("Head_buttons/buttons_s/LoginRewards").gameObject;
			GameUtil.UpdateActive2Object(target, false);
		}
		else if (status == 1)
		{
			target = transform.Find("Head_buttons/buttons_s/LoginRewards/new_mc").gameObject;
			GameUtil.UpdateActive2Object(target, false);
		}
		else
		{
			target = transform.Find("Head_buttons/buttons_s/LoginRewards/new_mc").gameObject;
			GameUtil.UpdateActive2Object(target, true);
		}
	}

	private void firstRechargeShow(KBaseEvent<string, KEventArgs> args)
	{
		bool active = (bool)args.data.Get("status");
		GameUtil.UpdateActive2Object(this.firstRechargeIcon, active);
		// The ratio is shown exactly as its ToString produces it, so any formatting must come from
		// the sender.
		this.firstRechargeDiscount.text = args.data.Get("firstRechargeRatio").ToString();
	}

	public void UpdateView(KBaseEvent<string, KEventArgs> args)
	{
		PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
		RoleModel roleModel = ModelManager.Instance.GetModel<RoleModel>();
		this.levelLabel.text = "等级：" + roleModel.mainRole.level + "级";
		this.goldLabel.text = model.getCoin().ToString();
		this.dimondLabel.text = model.getGold().ToString();
		this.vipLabel.text = "VIP" + model.getVipLevel().ToString();
		this.nameLabel.text = roleModel.getMainRoleName();
		// Exp fill is current exp divided by the exp listed for the current level in
		// roleLevelExpData; for example, 300 of 1200 gives 0.25. Both sides are cast to float so
		// the division keeps its fraction instead of truncating to 0.
		this.expBar.value = (float)roleModel.mainRole.exp / (float)DataManager.Instance.GetData<roleLevelExpData>(roleModel.mainRole.level).exp;
	}

	private void UpdateJobIcon(int job)
	{
		// Jobs 1, 2 and 3 map to fixed sprite names; any other value logs an error and leaves the
		// sprite unchanged.
		switch (job)
		{
		case 1:
			this.JobIcon.spriteName = "img_8";
			break;
		case 2:
			this.JobIcon.spriteName = "img_7";
			break;
		case 3:
			this.JobIcon.spriteName = "img_9";
			break;
		default:
			Debug.LogError("职业类型传递出错");
			break;
		}
	}

	public override void hide()
	{
		// Each removal is guarded by HasEventListener, so hide does nothing for listeners that
		// were never added; the gift, first-recharge and new-player listeners added in Awake are
		// not removed here.
		if (ModelManager.Instance.kDispatcher.HasEventListener("UserInfoAssmebli_M", this.UpdateView))
		{
			ModelManager.Instance.kDispatcher.RemoveEventListener("UserInfoAssmebli_M", this.UpdateView);
		}
		if (ModelManager.Instance.kDispatcher.HasEventListener(MailModel.MAIL_REFRESH, this.ShowMailHint))
		{
			ModelManager.Instance.kDispatcher.RemoveEventListener(MailModel.MAIL_REFRESH, this.ShowMailHint);
		}
		if (ModelManager.Instance.kDispatcher.HasEventListener("SHOW_LOGIN_REWARDS_NEW_MC", this.showLoginRewardsNewMc))
		{
			ModelManager.Instance.kDispatcher.RemoveEventListener("SHOW_LOGIN_REWARDS_NEW_MC", this.showLoginRewardsNewMc);
		}
	}

	public void OnClickBySmelt()
	{
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.SmeltView], false);
		UIManager.Instance.PopUI(popupObj, null);
		// Opens the smelt popup first, then hides the smelt hint, passing true and the localized
		// intro title and content from the @SmeltIntro keys.
		HintUtility.HideHint(this.smeltHint, "FirstClickSmelt", true, GetLangValue("@SmeltIntroTitle"), GetLangValue("@SmeltIntroContent"));
	}

	public void OnClickByAccount()
	{
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.AccountView], false);
		UIManager.Instance.PopUI(popupObj, null);
	}

	public void OnRechargeClick()
	{
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.RechargeView], false);
		UIManager.Instance.PopUI(popupObj, null);
	}

	public void OnClickByShop()
	{
		Params param = new Params();
		// Scene switches go through the MainContainMediator.CHANGE_SCENE notification, with the
		// target scene id under "ID".
		param.Set("ID", MainContain.SceneType.ShopId);
		SendNotification("MainContainMediator.CHANGE_SCENE", param);
	}

	public void OnClickByArena()
	{
		// Below 1000 fight power, for example 999, only a localized notice is pushed and the scene
		// stays the same; 1000 or more switches to the arena.
		if (GetModel<RoleModel>().mainRole.fight < 1000)
		{
			List<string> list = new List<string>();
			list.Add(GetLangValue("@AreaFightValue"));
			NoticeManager.Instance.PushNoticeList(list);
		}
		else
		{
			Params param = new Params();
			param.Set("ID", MainContain.SceneType.ArenaId);
			SendNotification("MainContainMediator.CHANGE_SCENE", param);
		}
	}

	public void OnClickByTeamBattle()
	{
		Params param = new Params();
		param.Set("ID", MainContain.SceneType.TeamBattleMainId);
		SendNotification("MainContainMediator.CHANGE_SCENE", param);
	}

	public void OnClickByActivity()
	{
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ActivityMain], false);
		UIManager.Instance.PopUI(popupObj, null);
	}

	public void OnClickByAlliance()
	{
		Alliance.HPAllianceEnterC content = new Alliance.HPAllianceEnterC();
		// Sends an alliance-enter request and starts a loading indicator named by
		// AllianceCommand.LOADING_NAME; no scene change is sent from here.
		PacketManager.getInstance().sendProto(9020, content);
		LoadingMCManager.Instance.StartLoading(AllianceCommand.LOADING_NAME);
	}

	public void OnClickByRanking()
	{
		Params param = new Params();
		param.Set("ID", MainContain.SceneType.Ranking);
		SendNotification("MainContainMediator.CHANGE_SCENE", param);
	}

	public void OnClickChatConten()
	{
		Params param = new Params();
		param.Set("ID", MainContain.SceneType.BattleId);
		// Switches to the battle scene with ShowChatView set to true, so the chat view is
		// requested along with the scene.
		param.Set("ShowChatView", true);
		SendNotification("MainContainMediator.CHANGE_SCENE", param);
	}

	public void OnFetchGift()
	{
		// Sends the fetch request only while IsFetchGift is false, then hides the gift hand and
		// ends guide step 1 right away, without waiting for a reply.
		if (!GetModel<PlayerBasicInfoModel>().IsFetchGift())
		{
			Reward.HPFetchGift fetchGift = new Reward.HPFetchGift();
			fetchGift.giftId = 1;
			this.packetManager.sendProto(205, fetchGift);
			GameUtil.UpdateActive2Object(this.NewGiftHand, false);
			GuideManager.Instance.EndStep(1, 1);
		}
	}

	public void OnFirstRechargeClick()
	{
		// Opens the same recharge popup as OnRechargeClick.
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.RechargeView], false);
		UIManager.Instance.PopUI(popupObj, null);
	}

	public void OnLoginRewardsClick()
	{
		ActivityMainItemData activityMainItemData = DataManager.Instance.GetData<ActivityMainItemData>(27000);
		Params param = new Params();
		// The login-reward popup gets this fixed activity row plus a mainPage flag.
		param.Set("ActivityMaindata", activityMainItemData);
		param.Set("mainPage", true);
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.LoginReward], false);
		UIManager.Instance.PopUI(popupObj, param);
	}

	public void OnGetFirstRechargeGift()
	{
		ItemModel model = ModelManager.Instance.GetModel<ItemModel>();
		Params param = new Params();
		// The VIP popup gets gift bag 4 and the model's first-recharge flag and item list, all
		// read at click time.
		param.Set("giftBagId", 4);
		param.Set("status", model.FirstRechargeGiftFlag);
		param.Set("showItems", model.GetFirstRechargeGiftInfo());
		GameObject popupObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.popVIPwindows], false);
		UIManager.Instance.PopUI(popupObj, param);
	}
}
