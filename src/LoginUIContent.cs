using System.Collections;
using UnityEngine;

/// <summary>
/// The login panel (prefab "Login"): it asks the platform for the notice and the server list, shows one ServerItem a
/// server, and on a choice connects to that server and logs in.
/// </summary>
public class LoginUIContent : KUIContent
{
    public GameObject serverGrid;

    void Start()
    {
        MessegeCenter.Instance.AddEventListener("LoginUIContent.SelectItem", OnSelectItem);
        SDKUtility.Instance.noticeForm();
        SDKUtility.Instance.tokenForm();
    }

    public void OnServerListRet(KEventArgs e)
    {
        Hashtable content = (Hashtable)((Hashtable)e.Get("serverlist"))["content"];
        foreach (Hashtable server in (ArrayList)content["serverlist"])
        {
            ServerItemInfo info = new ServerItemInfo();
            info.serverId = server["id"].ToString();
            info.serverName = server["name"].ToString();
            info.serverIp = server["ip"].ToString();
            info.port = int.Parse(server["port"].ToString());
            GameObject item = NGUITools.AddChild(serverGrid, Resources.Load("Prefabs/ServerItem") as GameObject);
            item.GetComponent<ServerItem>().update(info);
        }
    }

    private void OnSelectItem(KBaseEvent<string, KEventArgs> e)
    {
        MessegeCenter.Instance.RemoveEventListener("LoginUIContent.SelectItem", OnSelectItem);
        packetManager.Connect(ServerList.curServerInfo.serverIp, ServerList.curServerInfo.port);
        LoginForDebug();
    }
}
