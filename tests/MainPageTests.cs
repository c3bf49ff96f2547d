/*
 * Checks the main page panel of a TestGame: its labels and hint markers, the guide hand, the
 * popups its buttons open, and how many event listeners it keeps registered. Enter builds a game
 * at a given level, can end guide step 1 first, and then enters the main page. On tells whether a
 * path under the page's clone is found. Count reads KEventDispatcher's private listeners table by
 * reflection and counts only the callbacks bound to the page, so the hide/show test can see each
 * registration directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainPageTests
{
    /// <summary>
    /// These are path prefixes: M is the page clone's root and B its header button row. Tests join
    /// them as M + B + name.
    /// </summary>
    const string M = "MainPage(Clone)/", B = "Head_buttons/buttons_s/";

    static TestGame Enter(out MainPage page, int level = 1, bool stepEnded = false)
    {
        TestGame game = new TestGame(level);
        // EndStep runs before EnterMainPage, so the page already sees step 1 as ended when it
        // opens.
        if (stepEnded) GuideManager.Instance.EndStep(1, 1);
        page = game.EnterMainPage();
        return game;
    }

    static bool On(string path) { return TestGame.Find(M + path) != null; }

    /// <summary>
    /// The result is 0 when the event has no listener list at all. Callbacks bound to other objects
    /// on the same event are not counted.
    /// </summary>
    static int Count(string name, object page)
    {
        var all = (Dictionary<string, List<KEventDispatcher<string>.CallBack>>)typeof(KEventDispatcher<string>)
            .GetField("listeners", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ModelManager.Instance.kDispatcher);
        return all.ContainsKey(name) ? all[name].Count(c => c.Target == page) : 0;
    }

    [Fact]
    public void LabelsAndExpBarRedrawOnAttributePush()
    {
        using (TestGame game = Enter(out MainPage page))
        {
            Player.RoleInfo role = ModelManager.Instance.GetModel<RoleModel>().mainRole;
            // After login the labels read 1000 gold, 100 diamonds, VIP0 and the role's own name.
            Assert.Equal(new[] { "1000", "100", "VIP0", role.name },
                new[] { "goldLabel", "dimondLabel", "vipLabel", "nameLabel" }.Select(l => TestGame.Text(M + l)));
            role.level = 2;
            role.exp = 100;
            // The role is changed locally before the push. The labels must redraw from these
            // values: level 2, and 100 exp giving a bar value of 0.25.
            page.OnFetchGift();
            game.Until(() => TestGame.Text(M + "levelLabel") == "等级：2级", "the attribute push");
            Assert.Equal(0.25f, TestGame.Find(M + "Head_buttons/info2/exp/bg").GetComponent<UISlider>().value);
        }
    }

    [Fact]
    public void ServerFedHintsShowAfterLogin()
    {
        using (TestGame game = Enter(out MainPage page))
        {
            // Several server replies feed these hints, and the wait ends only once both the login
            // reward marker and the first gift show.
            game.Until(() => On(B + "LoginRewards/new_mc") && On("firstgift"), "16004, 16006, 81602");
            Assert.True(On("button_s/youjian/new_mc") && On(B + "Gift/new_mc") && On(B + "FirstRecharge"));
            Assert.Equal("2", TestGame.Text(M + "firstRechargeDiscount"));
            Assert.Equal("第1天登录奖励：金币x10000", TestGame.Text(M + "button_s/DayLoginTips"));
            Assert.NotNull(TestGame.Find("SystemNotice(Clone)"));
        }
    }

    /// <summary>
    /// The rows cover three cases. Status 0 with day 8 hides the button but tips day 8. Status 1
    /// with day 9 shows the button without a marker and tips day 1. Status 2 with day 3 shows both
    /// and tips day 3.
    /// </summary>
    [Theory]
    [InlineData(0, 8, false, false, "第8天登录奖励：红色装备x1")]
    [InlineData(1, 9, true, false, "第1天登录奖励：金币x10000")]
    [InlineData(2, 3, true, true, "第3天登录奖励：元宝x50")]
    public void LoginRewardMarkerAndDayTip(int status, int day, bool button, bool marker, string tip)
    {
        using (TestGame game = Enter(out MainPage page))
        {
            // The login's own 81602 reply is awaited first, so the pushed one is handled after it
            // and decides what is shown.
            game.Until(() => On(B + "LoginRewards/new_mc"), "81602");
            TestGame.Push(81602, new Activity.HPAccLoginInfoRet { registDay = day, loginNewMcStatus = status });
            Assert.Equal(button, On(B + "LoginRewards"));
            Assert.Equal(marker, On(B + "LoginRewards/new_mc"));
            Assert.Equal(tip, TestGame.Text(M + "button_s/DayLoginTips"));
        }
    }

    [Fact]
    public void NoticeAndSmeltHintsShowUntilFirstClick()
    {
        using (TestGame game = Enter(out MainPage page))
        {
            // Both hints are up on a fresh login.
            Assert.True(On(B + "PublicNoticeBtn/new_mc") && On("smeltHint"));
            Engine.Click(TestGame.Find(M + B + "PublicNoticeBtn"));
            game.Until(() => TestGame.Text("PublicNotice(Clone)/content") == game.Platform.NoticeContent, "the notice");
            // The first smelt click opens the explaining TipPanel over AutoChoose. After OK, a
            // second click must not show it again.
            page.OnClickBySmelt();
            Assert.NotNull(TestGame.Find("AutoChoose(Clone)"));
            Assert.Equal("熔炼说明", TestGame.Text("TipPanel(Clone)/Title"));
            TestGame.Find("TipPanel(Clone)").GetComponent<TipPanel>().OnOKButtonClick();
            page.OnClickBySmelt();
            Assert.Null(TestGame.Find("TipPanel(Clone)"));
            Assert.False(On(B + "PublicNoticeBtn/new_mc") || On("smeltHint"));
            // The keys record the first clicks. The stub's PlayerPrefs keeps them in memory only.
            Assert.True(PlayerPrefs.HasKey("FirstClickNotice") && PlayerPrefs.HasKey("FirstClickSmelt"));
        }
    }

    /// <summary>
    /// The rows expect the hand at level 3 with step 1 open. They expect no hand at level 4, and
    /// none at level 1 once step 1 has ended.
    /// </summary>
    [Theory]
    [InlineData(3, false, true)]
    [InlineData(4, false, false)]
    [InlineData(1, true, false)]
    public void NewGiftHandAtLevelThreeWhileStepOneOpen(int level, bool stepEnded, bool hand)
    {
        using (TestGame game = Enter(out MainPage page, level, stepEnded))
        {
            Assert.Equal(hand, On("NewGiftHand"));
        }
    }

    [Fact]
    public void FetchGiftSendsOnceUntilServerMarksIt()
    {
        using (TestGame game = Enter(out MainPage page))
        {
            int pushes = 0;
            // pushes counts ATTRIBUTE_REFRASH dispatches, which this test takes as the reply to
            // request 205.
            ModelManager.Instance.AddModelListenner(ConsumCommand.ATTRIBUTE_REFRASH, e => pushes++);
            page.OnFetchGift();
            // Clicking hides the hand at once, while guide step 1 still reports 1.
            Assert.False(On("NewGiftHand"));
            Assert.Equal(1, GuideManager.Instance.HasStep(1));
            game.Until(() => pushes == 1, "the reply to 205");
            Assert.True(ModelManager.Instance.GetModel<PlayerBasicInfoModel>().IsFetchGift());
            // Once the model marks the gift as fetched, a second click must send nothing: thirty
            // frames later there is still only one push.
            page.OnFetchGift();
            game.Frames(30);
            Assert.Equal(1, pushes);
        }
    }

    [Fact]
    public void ButtonsOpenTheirPopupsAndScenes()
    {
        using (TestGame game = Enter(out MainPage page))
        {
            Engine.Click(TestGame.Find(M + "button_s/youjian"));
            Engine.Click(TestGame.Find(M + B + "Gift"));
            page.OnClickByArena();
            // Below 1000 fight the arena is refused with a notice naming that threshold. Setting
            // fight to exactly 1000 lets it open.
            Assert.Equal("战斗力达到1000才能进入竞技场", TestGame.Text("Notice"));
            ModelManager.Instance.GetModel<RoleModel>().mainRole.fight = 1000;
            // The handlers are called by name through reflection. GetMethod finds only public
            // methods, and Invoke with null passes no arguments, so each must stay public and take
            // no parameters.
            foreach (string m in new[] { "OnClickByArena", "OnClickByAccount", "OnRechargeClick", "OnClickByShop", "OnClickByTeamBattle",
                "OnClickByActivity", "OnClickByRanking", "OnClickChatConten", "OnLoginRewardsClick", "OnGetFirstRechargeGift" })
                typeof(MainPage).GetMethod(m).Invoke(page, null);
            // Eleven popups must be up at once: the ones opened by the two clicks and the ones
            // opened by the handlers.
            foreach (string p in new[] { "MailView", "DailyGiftUI", "ArenaId", "AccountView", "RechargeUIContent", "ShopId",
                "TeamBattleMainId", "ActivityMain", "Ranking", "BattleId", "LoginReward" })
                Assert.NotNull(TestGame.Find(p + "(Clone)"));
            Assert.Equal("礼包4", TestGame.Text("popVIPwindows(Clone)/Title"));
            // The second line of the VIP popup's item list must read 6 x1.
            Assert.Equal("6 x1", TestGame.Text("popVIPwindows(Clone)/Items").Split('\n')[1]);
            TestGame.Find("RechargeUIContent(Clone)").SetActive(false);
            page.OnFirstRechargeClick();
            Assert.NotNull(TestGame.Find("RechargeUIContent(Clone)"));
            // The alliance opens through a server request. Its loading marker is up at once and
            // must drop when the 9021 reply arrives.
            page.OnClickByAlliance();
            Assert.True(LoadingMCManager.Instance.IsLoading(AllianceCommand.LOADING_NAME));
            game.Until(() => !LoadingMCManager.Instance.IsLoading(AllianceCommand.LOADING_NAME), "9021");
        }
    }

    [Fact]
    public void ShowHideCyclesKeepOneRegistrationEach()
    {
        using (TestGame game = Enter(out MainPage page))
        {
            string[] always = { ConsumCommand.ATTRIBUTE_REFRASH, DailyGiftPanel.MissionUpdata, RechargeCommand.FIRST_RECHARGE_ICON,
                RewardCommand.FIRST_RECHARGE_GIFT, "NEW_PLAYER_ACT_TIPS" };
            string[] toggled = { "SHOW_LOGIN_REWARDS_NEW_MC", MailModel.MAIL_REFRESH };
            PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
            // There are three cycles. IsInit is true on rounds 0 and 2 and false on round 1, and
            // only round 1 expects a UserInfoAssmebli_M listener from the page.
            for (int i = 0; i < 3; i++)
            {
                UIManager.Instance.HidePanel(UIManager.UIType.MainPage);
                // After hiding, neither the toggled events nor the user info event may keep a
                // listener from the page.
                Assert.All(toggled.Append("UserInfoAssmebli_M"), n => Assert.Equal(0, Count(n, page)));
                typeof(PlayerBasicInfoModel).GetProperty("IsInit").SetValue(model, i != 1);
                UIManager.Instance.ShowPanel(UIManager.UIType.MainPage);
                // Each show ends with exactly one registration per event, so repeated cycles never
                // stack duplicates.
                Assert.All(always.Concat(toggled), n => Assert.Equal(1, Count(n, page)));
                Assert.Equal(i == 1 ? 1 : 0, Count("UserInfoAssmebli_M", page));
                if (i != 1) continue;
                // On the round without init, dispatching UserInfoAssmebli_M after setting coin to
                // 7 must redraw the gold label.
                model.SetAttr(new Player.HPPlayerAttr { coin = 7 });
                ModelManager.Instance.Dispach("UserInfoAssmebli_M", null);
                Assert.Equal("7", TestGame.Text(M + "goldLabel"));
            }
        }
    }
}
