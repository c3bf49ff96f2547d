/*
 * Runs the start of the game end to end: sign-in against the platform, the update and notice
 * popups, the server list, role creation and entry to the main page. Each test builds its own
 * TestGame and waits with Until for UI objects found by name; using static lets TestGame helpers
 * appear unqualified. Create talks to the game server over raw TCP as a second account, and the
 * signature test calls the platform URL directly with HttpClient.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using SimpleJSON;
using UnityEngine;
using Xunit;
using static TestGame;
using Fields = System.Collections.Generic.Dictionary<string, string>;

public class StartTests
{
    /// <summary>
    /// AName accepts three runs of non-space text joined by dots, the shape generated role names
    /// are expected to have.
    /// </summary>
    const string Screen = "NewCreateRoleContent(Clone)", Item = "Login(Clone)/serverGrid/ServerItem(Clone)", AName = @"^\S+\.\S+\.\S+$";

    [Fact]
    public void SignInChooseServerCreateRoleReachesMainPage()
    {
        using (TestGame game = new TestGame())
        {
            MainPage page = game.EnterMainPage();
            Assert.Equal("等级：1级", TestGame.Text("MainPage(Clone)/levelLabel"));
            Assert.Equal(ModelManager.Instance.GetModel<RoleModel>().mainRole.name, TestGame.Text("MainPage(Clone)/nameLabel"));
            Assert.Equal("1", EldaRaSDK.AreaId);
            Assert.Equal("1", EldaRaSDK.RoleLevel);
            Assert.Null(TestGame.Find("NewCreateRoleContent(Clone)"));
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NoticeAtStartAndForcedUpdateOpensDownloadURL(bool notice)
    {
        using (TestGame game = new TestGame(forceUpdate: true))
        {
            // With notice false the platform has no notice text, so no PublicNotice is expected
            // before the update panel.
            game.Platform.NoticeContent = notice ? game.Platform.NoticeContent : null;
            game.Until(() => Find("VersionUpdatePanel(Clone)") != null, "the update panel");
            Assert.Equal(game.Platform.NoticeContent, Find("PublicNotice(Clone)") == null ? null : Text("PublicNotice(Clone)/content"));
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // The OpenURL line is read from console output captured around the click.
            Console.SetOut(output);
            Engine.Click(Find("VersionUpdatePanel(Clone)/OKButton"));
            Console.SetOut(console);
            Assert.Contains("OpenURL: " + game.Platform.DownloadURL, output.ToString());
            if (!notice)
            {
                // Without a start notice, the maintenance tip is expected in the PublicNotice
                // after login.
                game.Login();
                game.Until(() => Find("PublicNotice(Clone)") != null && Text("PublicNotice(Clone)/content") == game.Platform.MaintainTip, "the tip");
            }
        }
    }

    [Fact]
    public void PlatformOutOfReachShowsNetworkNotice()
    {
        using (TestGame game = new TestGame())
        {
            // The platform URL is pointed at a local port from FreePort, so sign-in fails and the
            // network notice is shown.
            EldaRaSDK.MainServerURL = "http://127.0.0.1:" + FreePort() + "/";
            game.Until(() => Find("Notice") != null, "the notice");
            Assert.Equal("网络连接失败，请稍后重试", Text("Notice"));
        }
    }

    [Fact]
    public void ServerItemClickStoresServerAndLogsIn()
    {
        using (TestGame game = new TestGame())
        {
            // AreaName is cleared so that the check below shows login stored the chosen server's
            // area.
            EldaRaSDK.AreaName = null;
            game.Until(() => Find(Item) != null, "the server list");
            Assert.Equal("1服", Text(Item + "/Label"));
            game.Login();
            // The game server's port is saved under ServerPortKey, and the create role screen
            // follows.
            Assert.Equal(game.Game.Port, PlayerPrefs.GetInt("ServerPortKey"));
            Assert.Equal("1", EldaRaSDK.AreaName);
            Assert.NotNull(Find(Screen));
        }
    }

    [Theory]
    [InlineData(true, "签名错误")]
    [InlineData(false, "会话无效，请重新登录")]
    public void PlatformErrorShowsErrorTableTextAsNotice(bool badSignature, string text)
    {
        string code = EldaRaSDK.SCURITYCODE;
        using (TestGame game = new TestGame())
        {
            // The security code is spoiled only for the first sign-in and restored right after, so
            // later requests are signed normally.
            EldaRaSDK.SCURITYCODE = badSignature ? "wrong" : code;
            game.Until(() => Find(Item) != null || Find("Notice") != null, "the sign-in");
            EldaRaSDK.SCURITYCODE = code;
            if (!badSignature)
            {
                // An expired session id makes the server list request fail with the session text
                // instead.
                EldaRaSDK.SessionId = "expired";
                SDKUtility.Instance.serverListForm();
                game.Until(() => Find("Notice") != null, "the notice");
            }
            Assert.Equal(text, Text("Notice"));
        }
    }

    [Fact]
    public void CreateRoleTypesTipAndCarouselTurnsWhenTweenEnds()
    {
        using (TestGame game = new TestGame())
        {
            game.Login();
            game.Until(() => Text("PublicNotice(Clone)/content") == game.Platform.MaintainTip, "the tip");
            Assert.True(Find("PublicNotice(Clone)/content").GetComponent<TypewriterEffect>().enabled);
            NewCreateRoleContent screen = Find(Screen).GetComponent<NewCreateRoleContent>();
            UILabel name = Find(Screen + "/nameLabel/Label").GetComponent<UILabel>();
            Assert.StartsWith("法师", screen.DesLabel.text);
            // turn clears the name, runs the move and checks that nothing has changed after one
            // frame. Twelve frames later the new description and a new name are expected, as the
            // carousel turns when its tween ends.
            Action<Action, string> turn = (move, job) =>
            {
                name.text = "";
                move();
                game.Frames(1);
                Assert.Equal("", name.text);
                game.Frames(12);
                Assert.StartsWith(job, screen.DesLabel.text);
                Assert.Matches(AName, name.text);
            };
            turn(() => Engine.Click(screen.rightSelectBtn), "战士");
            turn(() => Engine.Click(screen.leftSelectBtn), "法师");
            // A drag of -5 in x turns the carousel on from 法师 to 弓手.
            turn(() => UIEventListener.Get(screen.bgObjBtn).onDrag(screen.bgObjBtn, new Vector2(-5, 0)), "弓手");
            name.text = "";
            screen.RandomName();
            Assert.Matches(AName, name.text);
        }
    }

    [Fact]
    public void NameOfAnotherAccountsRoleIsTakenAndScreenStays()
    {
        using (TestGame game = new TestGame())
        {
            // Another account, puid rival, takes the name first, and status 0 is expected for that
            // creation.
            Assert.Equal(0, Create(game, "rival", 1, "亚瑟.冯.兰斯"));
            game.Login();
            game.Frames(2);
            Find(Screen + "/nameLabel/Label").GetComponent<UILabel>().text = "亚瑟.冯.兰斯";
            Find(Screen).GetComponent<NewCreateRoleContent>().OnCreateRole();
            game.Until(() => Find("Notice") != null, "the notice");
            Assert.Equal("该名字已被使用，请换一个", Text("Notice"));
            game.Frames(10);
            Assert.NotNull(Find(Screen));
        }
    }

    [Fact]
    public void CreateRoleContentSendsTheTickedRole()
    {
        using (TestGame game = new TestGame())
        {
            game.Login();
            Transform screen = AssetManager.GetInstances().GetGameObject("Prefabs/CreateRoleContent", true).transform;
            screen.parent = Find(Screen).transform.parent;
            game.Frames(2);
            CreateRoleContent content = screen.GetComponent<CreateRoleContent>();
            UILabel name = screen.Find("NameLabel/Label").GetComponent<UILabel>();
            content.RandomName();
            // Before a profession is chosen, RandomName writes the prompt instead of a name.
            Assert.Equal("请选择职业", name.text);
            // The child named 4 is the role picked, and the created main role's itemId is expected
            // to be 4.
            Engine.Click(screen.Find("Container/4").gameObject);
            content.ChangeDescribe();
            Assert.StartsWith("战士", screen.Find("Container/DesLabel/Describe").GetComponent<UILabel>().text);
            Assert.Matches(AName, name.text);
            content.OnCreateRole();
            game.Until(() => Find("MainPage(Clone)") != null, "the main page");
            Assert.Equal(4, ModelManager.Instance.GetModel<RoleModel>().mainRole.itemId);
        }
    }

    // Platform: requests signed as SDKUtility.sig signs; the server list for a live session.
    [Theory]
    [InlineData(false, false, "0")]
    [InlineData(true, false, "1001")]
    [InlineData(false, true, "1002")]
    public void PlatformChecksSignatureAndSession(bool tampered, bool expired, string code)
    {
        using (TestGame game = new TestGame())
        {
            game.Until(() => Find(Item) != null, "the sign-in");
            Fields data = new Fields { { "account_id", EldaRaSDK.AccountId }, { "sessionid", expired ? "x" : EldaRaSDK.SessionId } };
            // The signature is taken before the account id changes, so a tampered request carries
            // a stale signature and gets 1001; an expired session gets 1002.
            string sig = SDKUtility.Instance.sig(data);
            data["account_id"] += tampered ? "0" : "";
            // The code parameter is the JSON text followed directly by the signature, URL-escaped
            // as a whole.
            string url = EldaRaSDK.MainServerURL + "user/list?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig);
            string reply = new HttpClient().GetStringAsync(url).Result;
            Assert.Equal(code, JSONNode.Parse(reply)["code"].Value);
            Assert.Equal(code == "0", reply.Contains("\"port\":\"" + game.Game.Port + "\""));
        }
    }

    /// <summary>
    /// Logs in as puid and creates a role over a raw TCP connection, then returns the status from
    /// the first reply with opcode 6003.
    /// </summary>
    static int Create(TestGame game, string puid, int role, string name)
    {
        using (TcpClient client = new TcpClient("127.0.0.1", game.Game.Port))
        {
            Stream stream = client.GetStream();
            foreach (object message in new object[] { new Player.HPLogin { puid = puid }, new Player.HPRoleCreate { roleItemId = role, roleName = name } })
            {
                Packet.Of(message is Player.HPLogin ? (int)HP.code.LOGIN_C : 6002, message).Write(stream);
            }
            Packet packet;
            // Packets with other opcodes are read and dropped; the loop ends only when a 6003
            // packet arrives.
            while ((packet = Packet.Read(stream)).getOpcode() != 6003) { }
            return ProtoBuf.Serializer.Deserialize<Player.HPRoleCreateRet>(packet.generateStream()).status;
        }
    }
}
