/*
 * Tests the notification-driven popups and reply handling of a TestGame. Send posts a notification
 * through ApplicationFacade, and the tests check the popup it opens, its labels and the callbacks
 * its buttons run. P builds a Params from alternating keys and values. Label reads a UILabel under
 * a clone, and Active requires the object to be both found and active in the hierarchy. Reply
 * polls PacketManager for a packet with a given opcode. One test builds a KUIContent without a
 * TestGame and resets the engine itself.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class PopupTests
{
    static void Send(string name, object body) { ApplicationFacade.GetInstance().SendNotification(name, body); }

    static bool Active(string path) { GameObject go = TestGame.Find(path); return go != null && go.activeInHierarchy; }

    static string Label(string panel, string child) { return TestGame.Find(panel + "(Clone)").transform.Find(child).GetComponent<UILabel>().text; }

    /// <summary>
    /// Arguments alternate key, value, key, value, and a value may be null. An odd count throws on
    /// the last key's value, and a key that is not a string throws on the cast.
    /// </summary>
    static Params P(params object[] kv) { Params p = new Params(); for (int i = 0; i < kv.Length; i += 2) p.Set((string)kv[i], kv[i + 1]); return p; }

    [Theory]
    [InlineData("ShowTipPanel", "TipPanel", "OKButton", "OK")]
    [InlineData("ShowConfirmPanel", "ConfirmPanel", "OKButton", "OK")]
    [InlineData("ShowConfirmPanel", "ConfirmPanel", "CancelButton", "Cancel")]
    [InlineData("VERSION_UPDATE_PANEL", "VersionUpdatePanel", "OKButton", "http://127.0.0.1/g.apk")]
    public void TipPanelsShowFieldsAndRunTheirCallback(string cmd, string panel, string button, string ran)
    {
        using (TestGame game = new TestGame())
        {
            string called = null;
            // The version update panel takes a delegate that receives the download URL, while the
            // others take one with no arguments. Both write to called, so the assert can tell
            // which callback ran.
            object ok = cmd == "VERSION_UPDATE_PANEL" ? (VersionUpdatePanel.OKButtoClickDelegate)(u => called = u) : (object)(TipPanel.OKButtoClickDelegate)(() => called = "OK");
            // One Params carries the fields for every panel, so each panel has to work with keys
            // it does not use, such as downloadURL for the tip and confirm panels.
            Send(cmd, P("title", "标题", "text", "内容", "onOKButtonClick", ok, "downloadURL", "http://127.0.0.1/g.apk",
                "onCancelButtonClick", (ConfirmPanel.CancelButtonClickDelegate)(() => called = "Cancel")));
            Assert.Equal("标题内容", Label(panel, "Title") + Label(panel, "Content"));
            Engine.Click(TestGame.Find(panel + "(Clone)/" + button));
            // One frame passes after the click before the callback and the panel's state are
            // checked.
            game.Frames(1);
            Assert.Equal(ran, called);
            // Only the version update panel stays active after its button; the tip and confirm
            // panels close.
            Assert.Equal(panel == "VersionUpdatePanel", Active(panel + "(Clone)"));
        }
    }

    /// <summary>
    /// A missing title or text shows as empty. Any hideButton value, even the string no or the
    /// number 0, hides OK. Only a null value leaves OK shown.
    /// </summary>
    [Theory]
    [InlineData("ShowTipPanel", "TipPanel", null, null, null)]
    [InlineData("ShowConfirmPanel", "ConfirmPanel", "T", null, "no")]
    [InlineData("VERSION_UPDATE_PANEL", "VersionUpdatePanel", null, "C", 0)]
    public void TipFieldsAreOptionalAndAnyHideButtonHidesOK(string cmd, string panel, string title, string text, object hide)
    {
        using (TestGame game = new TestGame())
        {
            Send(cmd, P("title", title, "text", text, "hideButton", hide));
            Assert.Equal((title ?? "") + (text ?? ""), Label(panel, "Title") + Label(panel, "Content"));
            Assert.Equal(hide == null, Active(panel + "(Clone)/OKButton"));
        }
    }

    [Fact]
    public void AlertShowsTextUnderTheRootAndGoes()
    {
        using (TestGame game = new TestGame())
        {
            // With no text, no alert is made under /UI Root.
            Send("ShowAlert", new Params());
            Assert.Null(GameObject.Find("/UI Root/Alert(Clone)"));
            Send("ShowAlert", P("text", "你好"));
            Assert.Equal("你好", GameObject.Find("/UI Root/Alert(Clone)/Label").GetComponent<UILabel>().text);
            // The alert goes away on its own, and Until waits for it instead of stepping a fixed
            // number of frames.
            game.Until(() => GameObject.Find("/UI Root/Alert(Clone)") == null, "the alert to go");
        }
    }

    [Theory]
    [InlineData("ShowSetupPanel", "HookSetting")]
    [InlineData("ShowSpecialBuildingView", "SpecialBuilding")]
    [InlineData("ShowVipTipCommand", "popVIPwindows")]
    public void PopupCommandOpensItsPopup(string cmd, string popup)
    {
        using (TestGame game = new TestGame())
        {
            // Each command must open its popup even with an empty Params.
            Send(cmd, new Params());
            Assert.True(Active(popup + "(Clone)"));
        }
    }

    static Packet Reply(int opcode)
    {
        Packet packet;
        // While waiting, packets with other opcodes are dequeued and dropped. The loop sleeps 5 ms
        // between tries, and after 5000 ms the test fails with the opcode in the message.
        for (Stopwatch w = Stopwatch.StartNew(); w.ElapsedMilliseconds < 5000; Thread.Sleep(5))
            if (PacketManager.getInstance().TryDequeue(out packet) && packet.getOpcode() == opcode) return packet;
        Assert.Fail("no reply " + opcode);
        return null;
    }

    [Fact]
    public void SeeOtherPlayerInfoAndSendProtoReachTheServer()
    {
        using (TestGame game = new TestGame())
        {
            MainPage page = game.EnterMainPage();
            // The loading marker is named after the request code's enum text.
            string loading = HP.code.SEE_OTHER_PLAYER_INFO_C.ToString();
            // The request asks for the player's own id, so the 7002 packet must carry the main
            // role's name.
            Send("SeeOtherPlayerInfo", P("ID", int.Parse(EldaRaSDK.UserId)));
            Assert.True(LoadingMCManager.Instance.IsLoading(loading));
            Assert.Equal(ModelManager.Instance.GetModel<RoleModel>().mainRole.name, ProtoBuf.Serializer.Deserialize<Player.RoleInfo>(Reply(7002).generateStream()).name);
            // Ending the marker by hand lets the next request show that it raises the marker
            // again.
            LoadingMCManager.Instance.EndLoading(loading);
            page.SendProto(HP.code.SEE_OTHER_PLAYER_INFO_C, new Snapshot.HPSeeOtherPlayerInfo { playerId = -1 });
            Assert.True(LoadingMCManager.Instance.IsLoading(loading));
            // For playerId -1 the 7002 packet must carry an empty body.
            Assert.Empty(Reply(7002).body);
        }
    }

    /// <summary>
    /// Rows 6006, 6008, 6010 and 6012 must each dispatch their model event. Row 101 opens the chat
    /// instead. For 6999 no listener is added, so that row checks only that the loading ends and no
    /// chat opens.
    /// </summary>
    [Theory]
    [InlineData(6006, "REPLACE_ROLE")]
    [InlineData(6008, RoleCommand.ROLE_BAPTIZE_M)]
    [InlineData(6010, RoleCommand.ROLE_REPLACE_M)]
    [InlineData(6012, "AccountUIContentReflash")]
    [InlineData(101, null)]
    [InlineData(6999, null)]
    public void RoleCommandRepliesAndItsLoadingEnd(int opcode, string evt)
    {
        using (TestGame game = new TestGame())
        {
            KEventArgs got = null;
            // A dispatch with null data is recorded as a new empty KEventArgs, so got still shows
            // that the event fired.
            if (evt != null) ModelManager.Instance.AddModelListenner(evt, e => got = e.data ?? new KEventArgs());
            object body = opcode == 6008 ? new RoleOpr.HPRoleBaptizeRet { roleId = 7 } : opcode == 101 ? new Chat.HPChatMsg { msg = "你好" } : null;
            LoadingMCManager.Instance.StartLoading(RoleCommand.LOADING_NAME);
            // Row 6999 goes out under notification 6006, but with a packet of opcode 6999.
            Send(opcode == 6999 ? "6006" : opcode.ToString(), Packet.Of(opcode, body));
            Assert.False(LoadingMCManager.Instance.IsLoading(RoleCommand.LOADING_NAME));
            Assert.Equal(evt != null, got != null);
            // The baptize reply must reach listeners under the PROTO_VO key, with its roleId
            // unchanged.
            if (opcode == 6008) Assert.Equal(7, ((RoleOpr.HPRoleBaptizeRet)got.Get("PROTO_VO")).roleId);
            Assert.Equal(opcode == 101, Active("ChatContent(Clone)"));
        }
    }

    [Theory]
    [InlineData("Grid/OK Button")]
    [InlineData("Close Button")]
    public void BattleResultPanelShowsResultAndButtonsDestroyIt(string button)
    {
        using (TestGame game = new TestGame())
        {
            // The panel is loaded and parented by hand under the UI manager instead of being
            // opened through a notification.
            GameObject go = AssetManager.GetInstances().GetGameObject("Prefabs/BattleResultPanel", true);
            go.transform.parent = GameObject.Find("/UI Root/Manager").transform;
            BattleResultPanel panel = go.GetComponent<BattleResultPanel>();
            // Title and content go to their labels. Each AddText line goes to the text list in
            // call order, even with SetContent called between them.
            panel.SetTitle("胜利");
            panel.AddText("第一行");
            panel.SetContent("金币+100");
            panel.AddText("第二行");
            Assert.Equal("胜利金币+100", Label("BattleResultPanel", "Title/Label") + Label("BattleResultPanel", "Scroll View/Label"));
            Assert.Equal(new[] { "第一行", "第二行" }, go.transform.Find("Text Background").GetComponent<UITextList>().lines);
            // Either button must destroy the panel, so one frame later its clone is gone.
            Engine.Click(TestGame.Find("BattleResultPanel(Clone)/" + button));
            game.Frames(1);
            Assert.Null(TestGame.Find("BattleResultPanel(Clone)"));
        }
    }

    [Theory]
    [InlineData("说明：@HelpTitle", "说明：帮助")]
    [InlineData("第一行\n@HelpTitle\n@CommingSoon", "第一行\n帮助\n功能暂未开放，敬请期待")]
    [InlineData("@NoSuchKey\n末行", "@NoSuchKey\n末行")]
    public void KUIContentAwakeReplacesLanguageKeysLineByLine(string text, string shown)
    {
        // There is no using block here: the engine is reset by hand before and after.
        TestGame.Reset();
        GameObject go = new GameObject("P");
        // In the stub, Find makes blank children A and B, so the label sits two levels under P.
        go.transform.Find("A/B").gameObject.AddComponent<UILabel>().text = text;
        // The label text is set before KUIContent is added, so its awake step sees it. Each line's
        // @ key is replaced when the language table knows it, even after other text on the line,
        // and an unknown key stays as written.
        go.AddComponent<KUIContent>();
        Assert.Equal(shown, go.transform.Find("A/B").GetComponent<UILabel>().text);
        Engine.Reset();
    }

    [Fact]
    public void BaseUIContentClickHelpAndNotOpening()
    {
        using (TestGame game = new TestGame())
        {
            KUIContent content = new GameObject("P").AddComponent<KUIContent>();
            int clicks = 0;
            ModelManager.Instance.AddModelListenner("KUIEvent.CLICK_EVENT", e => clicks += ReferenceEquals(e.data.Get("TARGET"), content) ? 1 : 0);
            // A second click right away is ignored. After a 260 ms wait a third click counts, so
            // the gap that drops clicks is under 260 ms.
            Engine.Click(content.gameObject);
            Engine.Click(content.gameObject);
            Assert.Equal(1, clicks);
            Thread.Sleep(260);
            Engine.Click(content.gameObject);
            Assert.Equal(2, clicks);
            // The login's notice is awaited first, so its title is known before help is asked for.
            game.Until(() => Active("PublicNotice(Clone)") && Label("PublicNotice", "title") == "公告", "the notice");
            // Without HelpText, help leaves the notice as it was.
            content.OnClickHelpBtn();
            game.Frames(2);
            Assert.Equal("公告", Label("PublicNotice", "title"));
            // With HelpText set, help must fill the notice's title and content from the asset.
            content.HelpText = new TextAsset("点击按钮开始");
            content.OnClickHelpBtn();
            Assert.Equal("帮助点击按钮开始", Label("PublicNotice", "title") + Label("PublicNotice", "content"));
            // NotOpening shows the not-open message as a Notice.
            content.NotOpening();
            Assert.Equal("功能暂未开放，敬请期待", TestGame.Text("Notice"));
        }
    }
}
