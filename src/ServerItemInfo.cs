/*
 * Plain data for one server: name, id text, address, port.
 */
using UnityEngine;

public class ServerItemInfo  {
	public string serverName;
	public string serverId;
	public string serverIp;
	public int port;
}
