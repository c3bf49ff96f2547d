/*
 * One clickable entry in the server list. update stores a ServerItemInfo and shows its name with a
 * suffix. A click saves that server's name, id, address and port to PlayerPrefs, makes it current,
 * and sets AreaId and AreaName in EldaRaSDK. It then dispatches a selection event and a close-menu
 * event.
 */
using UnityEngine;
using MiniJSON;

public class ServerItem : KUIContent
{
	public UILabel label;
	public UIButton button;
	private ServerItemInfo itemInfo;
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void Start()
	{
		
	}
	

	
	void Awake()
	{
		
		
		base.Awake ();
		label = transform.Find ("Label").GetComponent<UILabel> ();
		button = transform.GetComponent<UIButton> ();
		UIEventListener.Get (button.gameObject).onClick = delegate(GameObject go) {
			chooseServer ();
		};
		
	}
	
	private void chooseServer()
	{
		ServerList.curServerInfo = itemInfo;
		PlayerPrefs.SetString("ServerNameKey", itemInfo.serverName);
		// serverId must hold integer text, since it is parsed here but stored unparsed in AreaId
		// below.
		PlayerPrefs.SetInt("ServerId", int.Parse(itemInfo.serverId));
		PlayerPrefs.SetString("ServerIPKey", itemInfo.serverIp);
		PlayerPrefs.SetInt("ServerPortKey", itemInfo.port);
		KEventArgs e = new KEventArgs();
		e.Set ("serverName",itemInfo.serverName);
		EldaRaSDK.AreaId = itemInfo.serverId;
		EldaRaSDK.AreaName = itemInfo.serverName;
		MessegeCenter.Instance.Dispach("LoginUIContent.SelectItem",e);
		MessegeCenter.Instance.Dispach(ServerList.CloseMenu,e);

	}
	
	internal void update (ServerItemInfo itemInfo)
	{
		this.itemInfo = itemInfo;
		label.text = itemInfo.serverName+"服";
	}
}
