/// <summary>
/// The server chosen in the server list, and the event that closes the list.
/// </summary>
public class ServerList
{
    public static ServerItemInfo curServerInfo;
    public static string CloseMenu = "ServerList.CloseMenu";
}
