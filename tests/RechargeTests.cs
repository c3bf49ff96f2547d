/*
 * Drives the recharge screen, the orders it creates and the platform calls behind it, with each
 * test in its own TestGame that has entered the main page. OpenRecharge waits for the shop rows,
 * and Row reads five cells of one row so that assertions compare plain string arrays. Platform
 * replies are observed through dispatcher and message-center events, captured console text or a
 * Notice object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class RechargeTests
{
    const string Screen = "RechargeUIContent(Clone)", Rows = Screen + "/scrollGrid/", I = "InviteCardPanel.invitecard";

    /// <summary>
    /// The using block disposes the game even when the test throws, so each test gets its own game
    /// on the main page.
    /// </summary>
    static void Play(Action<TestGame> test)
    {
        using (TestGame game = new TestGame())
        {
            game.EnterMainPage();
            test(game);
        }
    }

    /// <summary>
    /// Waiting for row "2" means at least three rows have been built, and ten more frames pass
    /// before the component is read.
    /// </summary>
    static RechargeUIContent OpenRecharge(TestGame game)
    {
        TestGame.Find("MainPage(Clone)").GetComponent<MainPage>().OnRechargeClick();
        game.Until(() => TestGame.Find(Rows + "2") != null);
        game.Frames(10);
        return TestGame.Find(Screen).GetComponent<RechargeUIContent>();
    }

    static string[] Row(int i)
    {
        // The null-conditional turns a missing child into null instead of an exception; the
        // ratio-0 row in ShopListRowsAndFirstRechargeStatus relies on this for its ShouChong cell.
        Func<string, string> sprite = p => TestGame.Find(Rows + i + p)?.GetComponent<UISprite>().spriteName;
        return new[] { TestGame.Text(Rows + i + "/Name"), sprite("/Icon"), TestGame.Text(Rows + i + "/discount"), sprite("/ShouChong"), TestGame.Text(Rows + i + "/Price") };
    }

    static void Buy(TestGame game, int row)
    {
        TestGame.Find(Rows + row).GetComponent<RechargeItem>().on_RechargeClick();
        // Count == 1 holds only for the first order, so Buy can be used at most once per game.
        game.Until(() => EldaRaSDK.Orders.Count == 1);
    }

    [Fact]
    public void RechargeScreenShowsShopRowsReusesThemAndCloses() => Play(game =>
    {
        RechargeUIContent screen = OpenRecharge(game);
        // Row 0 is captured before closing, so the reopened screen can be checked to hold the same
        // GameObject rather than a new one.
        GameObject row = TestGame.Find(Rows + "0");
        screen.onClose();
        Assert.Null(TestGame.Find(Screen));
        OpenRecharge(game);
        Assert.Same(row, TestGame.Find(Rows + "0"));
        Assert.Equal(new[] { "60", "icon_23", "2", "img_175", "￥6" }, Row(0));
        // Row 2 is the month card. Its ShouChong child exists with an empty sprite name, because a
        // missing child would read as null.
        Assert.Equal(new[] { "月卡", "icon_01a", "", "", "￥25" }, Row(2));
        screen.onVIPInstructionClick();
        Assert.NotNull(TestGame.Find("VIPContent(Clone)"));
        Assert.Null(TestGame.Find(Screen));
    });

    [Fact]
    public void BuyingCreatesAnUnpaidOrderAndAddsNoGold() => Play(game =>
    {
        OpenRecharge(game);
        // Row 2 is the ￥25 month card, so the order carries monthcard and amount 25 while still
        // unpaid, and gold still reads 100 afterwards.
        Buy(game, 2);
        foreach (string pair in new[] { "\"product_id\":\"monthcard\"", "\"amount\":\"25\"", "\"status\":\"unpaid\"" })
            Assert.Contains(pair, EldaRaSDK.Orders[0].Json);
        Assert.Equal(100, ModelManager.Instance.GetModel<PlayerBasicInfoModel>().getGold());
    });

    [Fact]
    public void ConfigureTurnsOnAppstorePayAndItsShopList() => Play(game =>
    {
        game.Platform.AppstorePay = true;
        SDKUtility.Instance.configure();
        game.Until(() => EldaRaSDK.IsAppstorePayType && EldaRaSDK.IsAppstoreReview);
        IList items = null;
        ModelManager.Instance.kDispatcher.AddEventListener(RechargeCommand.RECHARGE_INFO, e => items = e.data.Get("items") as IList);
        OpenRecharge(game);
        // Worked case: shop item ids carry "." plus the partner id, as in "gold60." + PartnerId,
        // while the order JSON for the same row holds the bare "gold60".
        Assert.Equal("gold60." + EldaRaSDK.PartnerId, ((Recharge.ShopItem)items[0]).productId);
        Buy(game, 0);
        Assert.Contains("\"product_id\":\"gold60\"", EldaRaSDK.Orders[0].Json);
    });

    [Fact]
    public void UserInviteCardAndFeedbackCallsReachThePlatform() => Play(game =>
    {
        // UserInfo is cleared so that the Until below can tell when a reply has set it again.
        EldaRaSDK.UserInfo = null;
        Dictionary<string, KEventArgs> got = new Dictionary<string, KEventArgs>();
        MessegeCenter.Instance.AddEventListener(DailyGiftPanel.CDKey, e => got["center"] = e.data);
        // Since C# 5 each foreach iteration has its own name variable, so every lambda writes
        // under its own event name.
        foreach (string name in new[] { DailyGiftPanel.CDKey, I + "ShareInfo", I + "Share", I + "ShareReward", SDKUtility.GM_FEEDBACKINFO })
            ModelManager.Instance.kDispatcher.AddEventListener(name, e => got[name] = e.data);
        SDKUtility sdk = SDKUtility.Instance;
        sdk.newUserForm();
        sdk.invitecard("CARD001");
        sdk.invitecardShareInfo();
        sdk.invitecardShare("2");
        sdk.invitecardShareReward("1");
        sdk.feedbackForm("卡顿", "1");
        // Six keys can be filled: center plus the five dispatcher names. Five are expected after
        // this batch, and the sixth only after feedbackListForm.
        game.Until(() => EldaRaSDK.UserInfo != null && got.Count == 5);
        sdk.feedbackListForm();
        game.Until(() => got.Count == 6);
        Assert.Equal(EldaRaSDK.UserId + "," + ModelManager.Instance.GetModel<RoleModel>().mainRole.name + ",1,1,1", EldaRaSDK.UserInfo);
        Assert.Equal(2, ((ArrayList)got[DailyGiftPanel.CDKey].Get("rewards")).Count);
        Assert.Same(got["center"], got[DailyGiftPanel.CDKey]);
        Assert.Equal("INV" + EldaRaSDK.AccountId, ((Hashtable)got[I + "ShareInfo"].Get("content"))["cardid"]);
        Assert.Equal("2", ((Hashtable)got[I + "Share"].Get("content"))["sharenums"]);
        Assert.Equal("卡顿", ((Hashtable)((ArrayList)got[SDKUtility.GM_FEEDBACKINFO].Get("feedbacklist"))[0])["content"]);
    });

    [Fact]
    public void DeviceInfoBetaCodesAndAppstoreCallbackAreAnswered() => Play(game =>
    {
        EldaRaSDK.AppstoreCallbackURL = EldaRaSDK.MainServerURL + "order/appstore";
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        SDKUtility sdk = SDKUtility.Instance;
        sdk.betacodeForm("BETA2026");
        sdk.betacodeForm("WRONG");
        sdk.deviceInfo();
        sdk.appstorePurchaseSuccessCallback("receipt-1");
        // Once both replies are in the log, thirty more frames pass before the log is read and the
        // absence of Error and of a Notice is checked.
        game.Until(() => log.ToString().Contains("unpaid") && log.ToString().Contains("deviceinfo"));
        game.Frames(30);
        Console.SetOut(console);
        string text = log.ToString();
        Assert.Contains("\"processor_count\":\"" + EldaRaSDK.DeviceInfoNode["processor_count"] + "\"", text);
        Assert.Contains("{\"receiptdata\":\"receipt-1\",\"status\":\"unpaid\"}", text);
        Assert.DoesNotContain("Error", text);
        Assert.Null(TestGame.Find("Notice"));
    });

    // Rows 0-2 come from the server; the pushed list (ratios 3, 5, 0 and a month card) reuses them and adds row 3.
    [Theory]
    [InlineData(3, true, "img_175", "img_175a")]
    [InlineData(5, true, "img_175a", "img_175")]
    [InlineData(7, false, "img_175a", "img_175a")]
    public void ShopListRowsAndFirstRechargeStatus(int first, bool iconShown, string sprite0, string sprite1) => Play(game =>
    {
        OpenRecharge(game);
        Recharge.HPShopListSync sync = new Recharge.HPShopListSync { firstRechargeRatio = first };
        foreach (int[] i in new[] { new[] { 0, 3 }, new[] { 0, 5 }, new[] { 0, 0 }, new[] { 2, 3 } })
            sync.shopItems.Add(new Recharge.ShopItem { productId = "p", productType = i[0], ratio = i[1], gold = 120, productPrice = 12 });
        TestGame.Push(16004, sync);
        // The cases put img_175 on the row whose ratio equals firstRechargeRatio and img_175a on
        // the other ratio row. With 3, row 0 gets img_175; with 5, row 1 does; with 7, neither
        // does.
        Assert.Equal(new[] { "120", "icon_23", "3", sprite0, "￥12" }, Row(0));
        Assert.Equal(sprite1, Row(1)[3]);
        Assert.Null(Row(2)[3]);
        Assert.Equal(new[] { "月卡", "icon_01a", "", "", "￥12" }, Row(3));
        // The FirstRecharge button stays for 3 and 5, which match a pushed ratio, and is gone for
        // 7, which matches none. The discount label shows the ratio in every case.
        Assert.Equal(iconShown, TestGame.Find("MainPage(Clone)/Head_buttons/buttons_s/FirstRecharge") != null);
        Assert.Equal(first.ToString(), TestGame.Text("MainPage(Clone)/firstRechargeDiscount"));
    });

    [Theory]
    [InlineData(0, 0, "再充值[ffab00]10元宝[ffffff]即可成为[ffab00]VIP1", 0f)]
    [InlineData(3, 400, "再充值[ffab00]100元宝[ffffff]即可成为[ffab00]VIP4", 0.8f)]
    [InlineData(15, 100000, "VIP等级已达到最大等级", 1f)]
    public void VipLineAndProgress(int vip, int recharge, string line, float bar) => Play(game =>
    {
        // Worked case: VIP 3 with 400 recharged needs 100 more for VIP 4, and the bar reads 400 /
        // (400 + 100) = 0.8. At VIP 15 the line reports the maximum and the bar is full.
        ModelManager.Instance.GetModel<PlayerBasicInfoModel>().SetAttr(new Player.HPPlayerAttr { vipLevel = vip, recharge = recharge });
        RechargeUIContent screen = OpenRecharge(game);
        Assert.Equal(line, TestGame.Text(Screen + "/Container/contents/VIPLabel1"));
        Assert.Equal(bar, screen.progress.localScale.x, 3);
    });

    [Theory]
    [InlineData("orderForm", "nosuch", "商品不存在")]
    [InlineData("invitecard", "NOCARD", "邀请卡无效")]
    [InlineData("invitecardShareReward", "9", "参数错误")]
    public void PlatformErrorCodesShowTheirText(string method, string arg, string notice) => Play(game =>
    {
        // GetMethod by name finds only public methods and needs the name to be unique. orderForm
        // takes an int and then the product id; the others take one string.
        typeof(SDKUtility).GetMethod(method).Invoke(SDKUtility.Instance, method == "orderForm" ? new object[] { 1, arg } : new object[] { arg });
        game.Until(() => TestGame.Find("Notice") != null);
        Assert.Equal(notice, TestGame.Text("Notice"));
    });
}
