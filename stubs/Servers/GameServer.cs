// Stand-in for the game server: accounts, roles, equipment, skills and the shop in memory, answering
// the client's packets over TCP on 127.0.0.1 (one thread per connection, see GameSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServer
{
    // The level a new role starts at; skill slots open at 5, 15, 25 and 35 (as SkillItem shows them).
    public int StartLevel = 1;
    public int Port { get; private set; }

    internal Dictionary<string, GameAccount> accounts = new Dictionary<string, GameAccount>();
    internal List<Dictionary<string, string>> roleRows = DataManager.ReadRows("roleData");
    internal List<Dictionary<string, string>> skillRows = DataManager.ReadRows("skillData");
    internal List<Dictionary<string, string>> equipRows = DataManager.ReadRows("equipData");
    internal Random random = new Random();
    private int lastId;
    private TcpListener listener;
    private List<TcpClient> clients = new List<TcpClient>();

    public GameServer(int port)
    {
        Port = port;
    }

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, Port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
        lock (clients)
        {
            foreach (TcpClient client in clients)
            {
                client.Close();
            }
        }
    }

    private void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                lock (clients)
                {
                    clients.Add(client);
                }
                new Thread(new GameSession(this, client).Run) { IsBackground = true }.Start();
            }
        }
        catch (SocketException)
        {
        }
        catch (InvalidOperationException)
        {
        }
    }

    internal int NextId()
    {
        return ++lastId;
    }

    internal bool NameTaken(string name)
    {
        return accounts.Values.Any(a => a.roles.Exists(r => r.name == name));
    }

    internal int SlotCount(int level)
    {
        return new int[] { 5, 15, 25, 35 }.Count(l => l <= level);
    }

    internal int ForgeNeed(Equip.EquipInfo piece)
    {
        if (piece.godlyAttrId > 0 || piece.godlyAttrId2 > 0)
        {
            return 5000;
        }
        Dictionary<string, string> row = equipRows.Find(r => Int(r, "id") == piece.equipId);
        return row == null ? 500 : Int(row, "forgeSmeltNeed");
    }

    internal Equip.EquipInfo NewPiece(int equipId)
    {
        Equip.EquipInfo piece = new Equip.EquipInfo();
        piece.id = NextId();
        piece.equipId = equipId;
        return piece;
    }

    /// <summary>
    /// The forge's offer: a piece of config id 1..6, one in four godly.
    /// </summary>
    internal Equip.EquipInfo OfferPiece()
    {
        Equip.EquipInfo piece = NewPiece(random.Next(1, 7));
        if (random.Next(4) == 0)
        {
            piece.godlyAttrId = random.Next(1, 3);
        }
        return piece;
    }

    internal static int Int(Dictionary<string, string> row, string column)
    {
        string text;
        int value;
        row.TryGetValue(column, out text);
        int.TryParse(text, out value);
        return value;
    }
}
