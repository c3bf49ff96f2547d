/*
 * Builds signed requests to a main server and turns each reply into game state, events or popups.
 * Each form method copies values from the static fields of EldaRaSDK into a string dictionary,
 * puts its JSON plus sig into the URL's code parameter, and starts a coroutine on the lazily
 * created singleton. Most coroutines wait for the WWW reply and screen it with isBadReply. On code
 * "0" they write results back to EldaRaSDK, dispatch events or open panels, and several turn other
 * codes into notices. The token reply stores the session id and account id, then starts the server
 * list request, and later requests read those fields back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using SimpleJSON;

public class SDKUtility : MonoBehaviour
{
	public const string SDK_SERVERLIST = "SDKUtility.SDK_SERVERLIST";	//SDK服务器列表
	/// <summary>
	/// Event name that getFeedbackList uses to dispatch the feedback list on the model dispatcher.
	/// </summary>
	public const string GM_FEEDBACKINFO = "SDKUtility.GM_FEEDBACKINFO";
	
	public SDKUtility(){}
	
	private static SDKUtility instance = null;
	/// <summary>
	/// Created on first access by adding this component to a new GameObject named SDKUtility, so
	/// the coroutines started by the form methods have an object to run on.
	/// </summary>
	public static SDKUtility Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject("SDKUtility");
				obj.AddComponent ("SDKUtility");
				instance = obj.GetComponent<SDKUtility>();
			}
			return instance;
		}
	}
	
	//公告 
	public void noticeForm()
	{

		// Sends the client version, SDK version and partner id to public/init, and postNotice
		// handles the reply.
		Debug.Log("公告");
		Dictionary<string, string> data = new Dictionary<string, string> ();
		data ["version"] = EldaRaSDK.Version;
		data ["sdkversion"] = EldaRaSDK.SdkVersion;
		data ["partner_id"] = EldaRaSDK.PartnerId;
		// The code parameter is the JSON text of data followed directly by sig(data), with no
		// separator, URL-escaped as one string. Every other form method builds its URL the same
		// way.
		StartCoroutine (postNotice (EldaRaSDK.MainServerURL + "public/init/?code=" + WWW.EscapeURL (MiniJSON.MiniJSON.jsonEncode (data) + sig (data))));
	}
	
	/// <summary>
	/// From a code "0" reply it takes content.noticelist and content.versiondata. The first notice
	/// becomes a popup, and an enforce value of "1" opens the version update panel.
	/// </summary>
	IEnumerator postNotice(string _URL_LINK)
	{
		WWW www = new WWW (_URL_LINK);
		yield return www;
		if (isBadReply(www)) yield break;
		LogString(www.text);
		Hashtable data = (Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
		if ("0" == data["code"].ToString()) {

			Hashtable con = (Hashtable)data["content"];
			// Used only for the log line below.
			string tmpcon = data["content"].ToString();
			Debug.Log("enforceversion"+tmpcon);
			Hashtable items = (Hashtable)con["versiondata"];
			ArrayList list = (ArrayList)con["noticelist"];
			// Only the first notice is shown, even when the list holds several.
			if (list.Count > 0)
			{
				OnPublicNotice((Hashtable)list[0]);
			}
			// A reply without versiondata skips the update check entirely.
			if(items != null)
			{
				string enforceVerStr = items["enforce"].ToString();
				if(enforceVerStr == "1"){
					//强制更新
					Params param = new Params();
					param.Set("title","版本更新");
					param.Set("text",items["upgradetext"].ToString());
					param.Set("downloadURL",items["downloadurl"].ToString());
					// When the panel's OK button is pressed, GetNewAPK opens a URL in the system
					// handler.
					param.Set("onOKButtonClick",new VersionUpdatePanel.OKButtoClickDelegate(GetNewAPK));
					ApplicationFacade.GetInstance().SendNotification("VERSION_UPDATE_PANEL",param);
				}
			}
		} 
	}
	
	private void OnPublicNotice(Hashtable item)
	{

		// Loads the PublicNotice popup prefab by the path UIManager.POP_Path gives, then pops it
		// with the notice's title and content passed as title and text.
		GameObject TempObj = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice],false);
		Params param = new Params();
		param.Set("TYPE","type");
		param.Set("title",item["title"].ToString());
		param.Set("text",item["content"].ToString());
		UIManager.Instance.PopUI(TempObj,param);

	}

	public void GetNewAPK(string url){
		// Hands url to Application.OpenURL, which leaves the game to open it externally.
		Application.OpenURL(url);
	}
	//Token 
	public void tokenForm()
	{
		// Sends every TokenNode entry plus partner_id to public/token, and postTokenToMainServer
		// turns the reply into a session.
		Debug.Log("tokenForm---------------");
		Dictionary<string, string> data = new Dictionary<string, string>();
		Debug.Log(""+EldaRaSDK.PartnerOpenId+ "   "+EldaRaSDK.PartnerId);
		foreach (DictionaryEntry entry in EldaRaSDK.TokenNode) {
			Debug.Log("tokenform  ke:"+entry.Key.ToString());
			data[entry.Key.ToString()]=entry.Value.ToString();
		}
		// Set after the loop, so it replaces any partner_id key copied from TokenNode.
		data ["partner_id"] = EldaRaSDK.PartnerId;
		Debug.Log ("mainserverurl:");
		Debug.Log(EldaRaSDK.MainServerURL);
		StartCoroutine(postTokenToMainServer(EldaRaSDK.MainServerURL + "public/token/?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}

	public IEnumerator postTokenToMainServer(string _url)
	{

		Debug.Log ("_ss"+_url);
		WWW www = new WWW (_url);
		yield return www;
		if (isBadReply(www)) yield break;


		// Parsed with SimpleJSON here, while the other replies use MiniJSON, so field values are
		// read through .Value as strings.
		var data = SimpleJSON.JSONNode.Parse (www.text);
		Debug.Log ("WWW:");
		Debug.Log (www.text);
		Debug.Log ("code 1: " + data ["code"].Value);
		string code = data ["code"].Value;
		Debug.Log ("code 2: " + code);

		if (code == "0") {
			var content = data["content"];
			// These three assignments must come before serverListForm below, because that method
			// reads AccountId and SessionId when it builds its request.
			EldaRaSDK.SessionId = content["sessionid"].Value;
			EldaRaSDK.AccountId = content["account_id"].Value;
			EldaRaSDK.UserName = content["username"].Value;

			Debug.Log ("AccountId:" + EldaRaSDK.AccountId);

			serverListForm ();
			EldaRaSDK.getDeviceInfo ();
		} else {


			// Maps the numeric reply code to message text through DataManager's error table and
			// queues it as a single notice. The other coroutines report failures the same way.
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
		}



	}
	
	//区服列表
	public void serverListForm()
	{
		Dictionary<string, string> data = new Dictionary<string, string> ();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		
		// Signed with the account id and session id stored by the token reply.
		StartCoroutine(postServerList(EldaRaSDK.MainServerURL + "user/list?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postServerList(string _url)
	{
		WWW www = new WWW (_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
		Debug.Log ("postServerList");
		Debug.Log (www.text);
		string code = data ["code"].ToString ();
		if (code == "0") {
			KEventArgs e = new KEventArgs();
			// The whole decoded reply, not just content, goes to the login screen under the key
			// "serverlist".
			e.Set("serverlist",data);
			// The login object is looked up by its absolute scene path. If that object is absent,
			// the list is dropped silently.
			if (GameObject.Find ("/UI Root/Manager/Login(Clone)")) {

			
				GameObject.Find ("/UI Root/Manager/Login(Clone)").GetComponent<LoginUIContent> ().OnServerListRet (e);

			}
		} else {
			
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
			Debug.Log("------postServerList-----errorcode-------"+code);
		}
	}
	
	//订单请求
	public void orderForm(int num,string productId)
	{
		
		// Creates an order for num units of productId in the current area. postOrder then passes
		// the returned order info on to payment.
		Debug.Log("-------orderForm--------");
		Dictionary<string, string> data = new Dictionary<string, string> ();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["nums"] = num.ToString();
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		data ["product_id"] = productId;
		StartCoroutine(postOrder(EldaRaSDK.MainServerURL + "order/create?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postOrder(string _url)
	{
		WWW www = new WWW (_url);
		Debug.Log ("postOrder url :" + _url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode(www.text);
		
		string code = data ["code"].ToString ();
		if (code == "0") {
			Hashtable content =(Hashtable)data ["content"];
			Hashtable orderinfo =(Hashtable)content ["orderinfo"];
			//去支付
			JSONClass json = new JSONClass();
			// Flattens orderinfo into a SimpleJSON object with every value turned into a string,
			// so a numeric 6 arrives as "6" in the text given to buyEldaRaSDK.
			foreach (DictionaryEntry entry in orderinfo) {
				json.Add(entry.Key.ToString(),entry.Value.ToString());
			}

			EldaRaSDK.buyEldaRaSDK (json.ToString());
		} else {
			
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
			Debug.Log("------postorder-----errorcode-------"+code);
		}
		
	}
	
	//新用户确定
	public void newUserForm()
	{
		
		// Uploads the current role's nickname and area to user/upload.
		Debug.Log("----------newUserForm----------");
		Dictionary<string, string> data = new Dictionary<string, string> ();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["nickname"] = EldaRaSDK.NickName;
		data ["area_id"] = EldaRaSDK.AreaId;
		StartCoroutine(postNewUser(EldaRaSDK.MainServerURL + "user/upload?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postNewUser(string _url)
	{
		WWW www = new WWW (_url);
		yield return www;
		
		// The decoded reply is not used, so the steps below run once the request finishes,
		// whatever the server answered.
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		LogString ("------postNewUser-------" + _url);
		LogString ("------postNewUser-------" + www.text);
		// Built only for the debug log below.
		JSONClass json = new JSONClass();
		json["roleid"] = EldaRaSDK.UserId;
		json["nickname"] = EldaRaSDK.NickName;
		json["level"] = EldaRaSDK.RoleLevel;
		json["areaid"] = EldaRaSDK.AreaId;
		json["areaname"] = EldaRaSDK.AreaName;
		LogString ("------json-------" + json.ToString());
		// Fields go in the order role id, nickname, level, area id, area name, joined by commas
		// with no trailing comma. For example 1001, A, 5, 3, S1 gives "1001,A,5,3,S1".
		string infoStr = EldaRaSDK.UserId +",";
		infoStr += EldaRaSDK.NickName+",";
		infoStr += EldaRaSDK.RoleLevel+",";
		infoStr += EldaRaSDK.AreaId+",";
		
		infoStr += EldaRaSDK.AreaName;
		EldaRaSDK.setUserInfo(infoStr);
	}
	
	
	/// <summary>
	/// Concatenates SCURITYCODE, the JSON of data and SCURITYCODE again, upper-cases the result and
	/// passes it to MD5.create. The JSON is encoded again here, so the signed text matches the text
	/// in the URL only while data is unchanged between the two encodes, as it is in every caller.
	/// </summary>
	public string sig(Dictionary<string, string> data)
	{
		return MD5.create((EldaRaSDK.SCURITYCODE + MiniJSON.MiniJSON.jsonEncode (data) + EldaRaSDK.SCURITYCODE).ToUpper());
	}
	
	
	//激活码请求
	public void betacodeForm(string code)
	{
		// Sends only the entered code, with no account or session fields.
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["code"] = code;
		StartCoroutine(postBetacode(EldaRaSDK.MainServerURL + "public/betacode?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postBetacode(string _url)
	{
		WWW www = new WWW(_url);
		yield return www;
		// Decoded but not acted on.
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
	}
	
	
	//配置信息
	public void configure()
	{
		// Asks configure/module for feature switches for the current account and area.
		Dictionary<string, string> data = new Dictionary<string, string>();
		
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		StartCoroutine(postConfigure(EldaRaSDK.MainServerURL + "configure/module?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postConfigure(string _url)
	{
		Debug.Log(_url);
		WWW www = new WWW(_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postConfigure");
		Debug.Log (www.text);
		string code = data ["code"].ToString ();
		if (code == "0") {
			Hashtable content =(Hashtable)data ["content"];
			Hashtable module =(Hashtable)content ["module"];
			// Both module values are unboxed straight to bool, so the reply must carry JSON true
			// or false there; a string or number would fail the cast.
			EldaRaSDK.IsAppstoreReview = (bool)module ["invitecard"];
			EldaRaSDK.IsAppstorePayType = (bool)module ["appstore"] ;
		}  
	}
	
	/// <summary>
	/// Redeems cardid for the current role and area.
	/// </summary>
	public void invitecard(string cardid)
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["cardid"] = cardid;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		StartCoroutine(postInvitecard(EldaRaSDK.MainServerURL + "invitecard/consume?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postInvitecard(string _url)
	{
		Debug.Log(_url);
		WWW www = new WWW(_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postInvitecard");
		Debug.Log (www.text);
		string code = data ["code"].ToString ();
		if (code == "0") {
			KEventArgs e = new KEventArgs();
			Hashtable content =(Hashtable)data ["content"];
			e.Set("rewards",content["rewards"]);
			// The rewards are dispatched under DailyGiftPanel.CDKey on both MessegeCenter and the
			// model dispatcher, so listeners on either get the same event.
			MessegeCenter.Instance.Dispach(DailyGiftPanel.CDKey,e);
			ModelManager.Instance.kDispatcher.Dispach(DailyGiftPanel.CDKey, e);
			Debug.Log (www.text);
		} 
		else 
		{
			
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
			
		}
	}
	
	/// <summary>
	/// Requests the invite card share details for the current role.
	/// </summary>
	public void invitecardShareInfo()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		StartCoroutine(postinvitecardShareInfo(EldaRaSDK.MainServerURL + "invitecard/info?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postinvitecardShareInfo(string _url)
	{
		Debug.Log(_url);
		WWW www = new WWW(_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postinvitecardShareInfo");
		Debug.Log (www.text);
		string code = data ["code"].ToString ();
		if (code == "0") {
			KEventArgs e = new KEventArgs();
			Hashtable content =(Hashtable)data ["content"];
			e.Set("content",content);
			// Listeners find the whole content table under the key "content".
			ModelManager.Instance.kDispatcher.Dispach("InviteCardPanel.invitecardShareInfo",e);
		} 
		else 
		{
			
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
			
		}
	}
	
	
	/// <summary>
	/// str is sent as the nums field.
	/// </summary>
	public void invitecardShare(string str)
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		data ["nums"] = str;
		StartCoroutine(postInvitecardShare(EldaRaSDK.MainServerURL + "invitecard/share?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postInvitecardShare(string _url)
	{
		Debug.Log(_url);
		WWW www = new WWW(_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postInvitecardShare");
		Debug.Log (www.text);
		string code = data ["code"].ToString ();
		if (code == "0") {
			KEventArgs e = new KEventArgs();
			Hashtable content =(Hashtable)data ["content"];
			e.Set("content",content);
			ModelManager.Instance.kDispatcher.Dispach("InviteCardPanel.invitecardShare",e);
		} 
		else
		{
			
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
			
		}
	}
	
	
	
	
	public void invitecardShareReward(string type)
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		data ["type"] = type;
		// Sends type in place of nums to the same invitecard/share path that invitecardShare uses.
		StartCoroutine(postInvitecardShareReward(EldaRaSDK.MainServerURL + "invitecard/share?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postInvitecardShareReward(string _url)
	{
		Debug.Log(_url);
		WWW www = new WWW(_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log (www.text);
		string code = data ["code"].ToString ();
		if (code == "0") {

			// Dispatched without arguments, so listeners learn only that the call succeeded.
			ModelManager.Instance.kDispatcher.Dispach("InviteCardPanel.invitecardShareReward");

		}
		else 
		{
			
			string errorCodeStr = DataManager.Instance.getErrorCode(int.Parse(code));
			List<string> list = new List<string> ();
			list.Add(errorCodeStr);
			NoticeManager.Instance.PushNoticeList(list);
			
		}
	}
	
	public void deviceInfo()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["version"] = EldaRaSDK.Version;
		// DeviceInfoNode entries are copied after the three fixed fields, so an entry named
		// account_id, sessionid or version overwrites that field.
		foreach (DictionaryEntry entry in EldaRaSDK.DeviceInfoNode) {
			Debug.Log("DeviceInfoNode  ke:"+entry.Key.ToString()+"    value:"+entry.Value.ToString());
			data[entry.Key.ToString()]=entry.Value.ToString();
		}
		StartCoroutine(postDeviceInfo(EldaRaSDK.MainServerURL + "account/deviceinfo?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postDeviceInfo(string _url)
	{
		Debug.Log ("postDeviceInfo url :" + _url);
		WWW www = new WWW(_url);
		yield return www;
		
		// The reply is only decoded and logged.
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postInvitecard");
		Debug.Log (www.text);
	}
	
	/// <summary>
	/// Submits a feedback message of the given type for the current role. postFeedback only logs
	/// the reply.
	/// </summary>
	public void feedbackForm(string content,string type)
	{
		Debug.Log ("feedbackForm");
		Dictionary<string, string> data = new Dictionary<string, string>();
		
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["content"] = content;
		data ["type"] = type;
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		StartCoroutine(postFeedback(EldaRaSDK.MainServerURL + "feedback/create?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator postFeedback(string _url)
	{
		Debug.Log ("postFeedback url :" + _url);
		WWW www = new WWW(_url);
		yield return www;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postFeedback");
		Debug.Log (www.text);
	}
	
	public void feedbackListForm()
	{
		Debug.Log ("feedbackListForm");
		Dictionary<string, string> data = new Dictionary<string, string>();
		
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
		data ["sessionid"] = EldaRaSDK.SessionId;
		// Always asks for the first page, so later pages are never requested here.
		data ["page"] = "1";
		
		StartCoroutine(getFeedbackList(EldaRaSDK.MainServerURL + "feedback/list?code=" + WWW.EscapeURL(MiniJSON.MiniJSON.jsonEncode(data) + sig(data))));
	}
	
	public IEnumerator getFeedbackList(string _url)
	{
		Debug.Log ("postFeedback url :" + _url);
		WWW www = new WWW(_url);
		yield return www;
		if (isBadReply(www)) yield break;
		Hashtable data =(Hashtable)MiniJSON.MiniJSON.jsonDecode (www.text);
		Debug.Log ("postFeedback");
		Debug.Log (www.text);

		string code = data ["code"].ToString ();
		if (code == "0") {
			
			KEventArgs e = new KEventArgs();
			Hashtable content =(Hashtable)data ["content"];
			// Read with as, so a feedbacklist value that is not an array is dispatched as null.
			ArrayList feedbacklist =content["feedbacklist"] as ArrayList;
			e.Set ("feedbacklist",feedbacklist);
			ModelManager.Instance.kDispatcher.Dispach (GM_FEEDBACKINFO,e);
			
			
			Debug.Log (www.text);
		} 
	}
	
	/// <summary>
	/// Unlike the other requests, this one posts a form body to AppstoreCallbackURL. The dictionary
	/// is built only so sig covers the same six values that the form sends.
	/// </summary>
	public void appstorePurchaseSuccessCallback (string _receiptdata)
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data ["account_id"] = EldaRaSDK.AccountId;
		data ["user_id"] = EldaRaSDK.UserId;
		data ["area_id"] = EldaRaSDK.AreaId;
			
		data ["sessionid"] = EldaRaSDK.SessionId;
		data ["receiptdata"] = _receiptdata;
		data ["partner_id"] = EldaRaSDK.PartnerId;
		WWWForm form = new WWWForm ();
		form.AddField ("account_id", EldaRaSDK.AccountId);
		form.AddField ("user_id", EldaRaSDK.UserId);
		form.AddField ("area_id", EldaRaSDK.AreaId);
		form.AddField ("sessionid", EldaRaSDK.SessionId);
		form.AddField ("receiptdata", _receiptdata);
		form.AddField ("partner_id", EldaRaSDK.PartnerId);
		form.AddField ("sig", sig(data));
		StartCoroutine (appstoreCallbackResponse(EldaRaSDK.AppstoreCallbackURL, form));
	}
	
	
	public IEnumerator appstoreCallbackResponse(string _url, WWWForm _form)
	{
		WWW www_data = new WWW (_url, _form);
		// Yields the request until it finishes or reports an error, and stops without a yield if
		// either is already true.
		while (!www_data.isDone && www_data.error == null)
		{
			yield return www_data;
		}
		// The parsed reply is not used beyond the log line.
		if (www_data.error == null)
		{
			var data = SimpleJSON.JSONNode.Parse(www_data.text);
			Debug.Log(www_data.text);
		}
	}

	// A reply that is not a JSON object (no connection, or a broken body) is shown as a notice, and the
	// request ends there.
	public static bool isBadReply(WWW www)
	{
		// Decodes the text separately from the caller, so every screened reply is parsed twice.
		if (MiniJSON.MiniJSON.jsonDecode(www.text) is Hashtable)
		{
			return false;
		}
		List<string> list = new List<string> ();
		// The notice text comes from the language table entry keyed "@NetError".
		list.Add(DataManager.Instance.parseLanSymbol("@NetError"));
		NoticeManager.Instance.PushNoticeList(list);
		return true;
	}

	private static void LogString(string text)
	{
		// Used for the newUser and notice logs, which appear only while EldaRaSDK.SDKDebug is set.
		if (EldaRaSDK.SDKDebug)
		{
			Debug.Log(text);
		}
	}
}
