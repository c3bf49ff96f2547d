using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a player runs it: both stand-in servers in-process on free loopback ports, a clean engine and clean
/// singletons, and the scene that example/ makes.
/// </summary>
public sealed class TestGame : IDisposable
{
    public readonly GameServer Game;
    public readonly PlatformServer Platform;

    public TestGame(int startLevel = 1, bool forceUpdate = false)
    {
        Reset();
        Game = new GameServer(0);
        Game.StartLevel = startLevel;
        Game.Start();
        int port = FreePort();
        Platform = new PlatformServer(port, "127.0.0.1", Game.Port);
        Platform.ForceUpdate = forceUpdate;
        Platform.Start();
        EldaRaSDK.MainServerURL = "http://127.0.0.1:" + port + "/";
        Host.MakeScene();
    }

    /// <summary>Engine and every singleton of the game back to a fresh start.</summary>
    public static void Reset()
    {
        PacketManager.getInstance().Close();
        Engine.Reset();
        foreach (Type type in typeof(BaseUIContent).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType != type || field.IsInitOnly || field.IsLiteral) continue;
                bool made = field.Name.Contains("k__BackingField") && !typeof(Component).IsAssignableFrom(type);
                field.SetValue(null, made ? Activator.CreateInstance(type, true) : null);
            }
        }
        GetActivityCommand.registDay = 0;
        AutoChoose.choosedEquip = null;
        EldaRaSDK.Orders.Clear();
        EldaRaSDK.IsAppstorePayType = false;
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Runs frames until the condition holds; fails the test after about ten seconds.</summary>
    public void Until(Func<bool> condition, string what = "condition")
    {
        for (int i = 0; i < 2000; i++)
        {
            if (condition()) return;
            Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.Fail("timed out waiting for " + what);
    }

    /// <summary>A packet from the server, handed to the facade as NetEventsDelegate does.</summary>
    public static void Push(int opcode, object message)
    {
        ApplicationFacade.GetInstance().SendNotification(opcode.ToString(), Packet.Of(opcode, message));
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            Thread.Sleep(2);
        }
    }

    public static GameObject Find(string path)
    {
        return GameObject.Find("/UI Root/Manager/" + path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Signs in, clicks the first server and waits for the create-role screen or the main page.</summary>
    public void Login()
    {
        Until(() => Find("Login(Clone)/serverGrid/ServerItem(Clone)") != null, "the server list");
        Engine.Click(Find("Login(Clone)/serverGrid/ServerItem(Clone)"));
        Until(() => Find("NewCreateRoleContent(Clone)") != null || Find("MainPage(Clone)") != null, "login");
    }

    /// <summary>Logs in, creates the centre role and waits for the main page.</summary>
    public MainPage EnterMainPage()
    {
        Login();
        Frames(2);
        Find("NewCreateRoleContent(Clone)").GetComponent<NewCreateRoleContent>().OnCreateRole();
        Until(() => Find("MainPage(Clone)") != null && Find("MainPage(Clone)").activeSelf, "the main page");
        Frames(20);
        return Find("MainPage(Clone)").GetComponent<MainPage>();
    }

    public void Dispose()
    {
        PacketManager.getInstance().Close();
        Game.Stop();
        Platform.Stop();
        Engine.Reset();
    }
}
