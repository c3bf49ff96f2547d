// Stand-in for the platform's account server and the game server: starts both on 127.0.0.1.
// Ports: --platform-port N --game-port N, else the environment's PLATFORM_PORT / GAME_PORT, else 18080 / 18090.
// A new role's level (skill slots open at 5, 15, 25, 35): --start-level N, else GAME_START_LEVEL, else 1.
using System;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int platformPort = Port(args, "--platform-port", "PLATFORM_PORT", 18080);
        int gamePort = Port(args, "--game-port", "GAME_PORT", 18090);
        GameServer game = new GameServer(gamePort);
        game.StartLevel = Port(args, "--start-level", "GAME_START_LEVEL", 1);
        game.Start();
        new PlatformServer(platformPort, "127.0.0.1", game.Port).Start();
        Console.WriteLine("platform server on 127.0.0.1:" + platformPort + ", game server on 127.0.0.1:" + game.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    static int Port(string[] args, string flag, string variable, int fallback)
    {
        int i = Array.IndexOf(args, flag);
        string value = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
        return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
    }
}
