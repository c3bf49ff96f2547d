// Stand-in for the platform's HTTP server: sign-in, server list, notice, orders, feedback, beta codes and
// invite cards, kept in memory. Each GET carries `code` = JSON + its 32-character signature.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// Start listens on the given local port and answers requests on a background thread until Stop
/// closes the listener. Paths missing from Required get 404 and an empty body. Answer takes fields
/// from a POST body (signature in sig) or from the GET code, and needs the signature to equal the
/// lowercase MD5 hex of the upper-cased security code, JSON and security code, then every required
/// field and a sessionid owned by account_id. Only public/token creates accounts and sessions. An
/// int from Answer becomes the reply's code; anything else is sent as content with code 0.
/// </summary>
public class PlatformServer
{
	private class Account
	{
		public string Id, UserName, Token, SessionId;
		public int Shares;
		public HashSet<string> Taken = new HashSet<string>();
		public Dictionary<string, object> Roles = new Dictionary<string, object>();
		public Dictionary<string, string> Device = new Dictionary<string, string>();
		public List<Dictionary<string, object>> Feedback = new List<Dictionary<string, object>>();
	}

	private const int PageSize = 10;

	// The fields each endpoint needs; those with "sessionid" need a live session of that account.
	private static readonly Dictionary<string, string> Required = new Dictionary<string, string>
	{
		{ "public/init", "version,sdkversion,partner_id" },
		{ "public/token", "username,token,partner_id" },
		{ "public/betacode", "code" },
		{ "user/list", "account_id,sessionid" },
		{ "user/upload", "account_id,sessionid,user_id,nickname,area_id" },
		{ "order/create", "account_id,sessionid,user_id,area_id,product_id,nums" },
		{ "order/appstore", "account_id,sessionid,receiptdata" },
		{ "configure/module", "account_id,sessionid" },
		{ "invitecard/consume", "account_id,sessionid,cardid" },
		{ "invitecard/info", "account_id,sessionid" },
		{ "invitecard/share", "account_id,sessionid" },
		{ "account/deviceinfo", "account_id,sessionid" },
		{ "feedback/create", "account_id,sessionid,content,type" },
		{ "feedback/list", "account_id,sessionid,page" },
	};

	public bool ForceUpdate = Environment.GetEnvironmentVariable("PLATFORM_FORCE_UPDATE") == "1";
	public string LatestVersion = "1.0.1";
	public string UpgradeText = "当前版本 {0}，请更新到 {1}。";
	public string DownloadURL;
	public string NoticeTitle = "公告";
	public string NoticeContent = "欢迎来到本地测试服！所有数据只保存在内存中，服务器重启后清空。"; // null: an empty notice list
	public string MaintainTip = "服务器每周一 06:00 例行维护，维护期间无法登录，敬请谅解。";
	public bool InviteCardModule = true;
	public bool AppstorePay = Environment.GetEnvironmentVariable("PLATFORM_APPSTORE_PAY") == "1";

	private readonly string securityCode = Environment.GetEnvironmentVariable("ELDARA_SECURITY_CODE") ?? "eldara-local-code";
	private readonly Dictionary<string, int[]> products = new Dictionary<string, int[]>
	{
		{ "gold60", new[] { 6, 60 } }, { "gold300", new[] { 30, 300 } }, { "gold980", new[] { 98, 980 } }, { "monthcard", new[] { 25, 300 } }
	};
	private readonly HashSet<string> betaCodes = new HashSet<string> { "BETA2026" };
	private readonly Dictionary<string, List<object>> inviteCards = new Dictionary<string, List<object>>
	{
		{ "CARD001", new List<object> { Reward(1, 0, 100), Reward(2, 20001, 2) } }
	};
	private readonly Dictionary<string, List<object>> shareRewards = new Dictionary<string, List<object>>
	{
		{ "1", new List<object> { Reward(1, 0, 50) } }, { "2", new List<object> { Reward(1, 0, 100) } }
	};

	private readonly int port;
	private readonly string gameHost;
	private readonly int gamePort;
	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	private readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
	private readonly List<Dictionary<string, object>> orders = new List<Dictionary<string, object>>();
	private int feedbackCount;

	public PlatformServer(int port, string gameHost, int gamePort)
	{
		this.port = port;
		this.gameHost = gameHost;
		this.gamePort = gamePort;
		DownloadURL = "http://127.0.0.1:" + port + "/download";
	}

	public void Start()
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread thread = new Thread(Loop);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	private void Loop()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			// Stop may close the listener while a request is answered.
			try
			{
				string[] url = context.Request.RawUrl.Split(new[] { '?' }, 2);
				string path = url[0].Trim('/');
				string required;
				string reply = null;
				if (Required.TryGetValue(path, out required))
				{
					string query = context.Request.HttpMethod == "POST" ? new StreamReader(context.Request.InputStream).ReadToEnd() : (url.Length > 1 ? url[1] : "");
					object result = Answer(path, context.Request.HttpMethod == "POST", ParseQuery(query), required);
					reply = MiniJSON.MiniJSON.jsonEncode(result is int ? Obj("code", result.ToString()) : Obj("code", "0", "content", result));
				}
				context.Response.StatusCode = reply == null ? 404 : 200;
				context.Response.ContentType = "application/json; charset=utf-8";
				byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
			catch (Exception) when (!listener.IsListening)
			{
				return;
			}
		}
	}

	// Returns the reply's content, or an int error code.
	private object Answer(string path, bool post, Dictionary<string, string> query, string required)
	{
		Dictionary<string, string> f;
		string json;
		string signature;
		if (post)
		{
			f = query;
			f.TryGetValue("sig", out signature);
			f.Remove("sig");
			json = MiniJSON.MiniJSON.jsonEncode(f);
		}
		else
		{
			string code = Get(query, "code");
			if (code.Length < 32)
			{
				return 1001;
			}
			json = code.Substring(0, code.Length - 32);
			signature = code.Substring(code.Length - 32);
			Hashtable table = MiniJSON.MiniJSON.jsonDecode(json) as Hashtable;
			if (table == null)
			{
				return 1003;
			}
			f = new Dictionary<string, string>();
			foreach (DictionaryEntry entry in table)
			{
				if (entry.Value != null)
				{
					f[entry.Key.ToString()] = entry.Value.ToString();
				}
			}
		}
		if (signature != Sign(json))
		{
			return 1001;
		}
		foreach (string name in required.Split(','))
		{
			if (Get(f, name) == "")
			{
				return 1003;
			}
		}
		Account account = null;
		if (required.Contains("sessionid") && (!sessions.TryGetValue(f["sessionid"], out account) || account.Id != f["account_id"]))
		{
			return 1002;
		}
		return Handle(path, f, account);
	}

	private object Handle(string path, Dictionary<string, string> f, Account account)
	{
		int number;
		List<object> rewards;
		switch (path)
		{
			case "public/init":
				return Obj("versiondata", Obj("enforce", ForceUpdate ? "1" : "0", "version", LatestVersion,
						"upgradetext", string.Format(UpgradeText, f["version"], LatestVersion), "downloadurl", DownloadURL),
					"noticelist", NoticeContent == null ? new List<object>() : new List<object> { Obj("title", NoticeTitle, "content", NoticeContent) },
					"maintips", MaintainTip);
			case "public/token":
				if (!accounts.TryGetValue(f["username"], out account))
				{
					account = new Account();
					account.Id = (10001 + accounts.Count).ToString();
					account.UserName = f["username"];
					accounts[account.UserName] = account;
				}
				if (account.Token != f["token"])
				{
					if (account.SessionId != null)
					{
						sessions.Remove(account.SessionId);
					}
					account.Token = f["token"];
					account.SessionId = Guid.NewGuid().ToString("N");
					sessions[account.SessionId] = account;
				}
				return Obj("sessionid", account.SessionId, "account_id", account.Id, "username", account.UserName);
			case "public/betacode":
				if (!betaCodes.Contains(f["code"]))
				{
					return 1004;
				}
				return Obj("betacode", f["code"]);
			case "user/list":
				return Obj("serverlist", new List<object> { Obj("id", "1", "name", "1", "ip", gameHost, "port", gamePort.ToString()) });
			case "user/upload":
				account.Roles[f["area_id"]] = Obj("user_id", f["user_id"], "nickname", f["nickname"], "area_id", f["area_id"]);
				return account.Roles[f["area_id"]];
			case "order/create":
				int[] product;
				if (!products.TryGetValue(f["product_id"], out product))
				{
					return 1006;
				}
				if (!int.TryParse(f["nums"], out number) || number < 1)
				{
					return 1003;
				}
				Dictionary<string, object> order = Obj("order_id", "EO" + DateTime.Now.ToString("yyyyMMddHHmmss") + (orders.Count + 1).ToString("D4"),
					"account_id", account.Id, "user_id", f["user_id"], "area_id", f["area_id"], "product_id", f["product_id"],
					"nums", number.ToString(), "amount", (product[0] * number).ToString(), "gold", (product[1] * number).ToString(), "status", "unpaid");
				orders.Add(order);
				return Obj("orderinfo", order);
			case "order/appstore":
				return Obj("receiptdata", f["receiptdata"], "status", "unpaid");
			case "configure/module":
				return Obj("module", Obj("invitecard", InviteCardModule, "appstore", AppstorePay));
			case "invitecard/consume":
				if (!inviteCards.TryGetValue(f["cardid"], out rewards))
				{
					return 1005;
				}
				if (!account.Taken.Add(f["cardid"]))
				{
					return 1007;
				}
				return Obj("cardid", f["cardid"], "rewards", rewards);
			case "invitecard/info":
				return Obj("cardid", "INV" + account.Id, "sharenums", account.Shares.ToString());
			case "invitecard/share":
				if (f.ContainsKey("type"))
				{
					if (!shareRewards.TryGetValue(f["type"], out rewards))
					{
						return 1003;
					}
					if (!account.Taken.Add("share" + f["type"]))
					{
						return 1007;
					}
					return Obj("type", f["type"], "rewards", rewards);
				}
				if (!int.TryParse(Get(f, "nums"), out number) || number < 1)
				{
					return 1003;
				}
				account.Shares += number;
				return Obj("sharenums", account.Shares.ToString());
			case "account/deviceinfo":
				account.Device = new Dictionary<string, string>(f);
				account.Device.Remove("sessionid");
				return Obj("deviceinfo", account.Device);
			case "feedback/create":
				Dictionary<string, object> item = Obj("id", (++feedbackCount).ToString(), "type", f["type"], "content", f["content"],
					"user_id", Get(f, "user_id"), "area_id", Get(f, "area_id"), "time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "reply", "");
				account.Feedback.Add(item);
				return Obj("id", item["id"]);
			default:
				if (!int.TryParse(f["page"], out number) || number < 1)
				{
					return 1003;
				}
				return Obj("page", number.ToString(), "total", account.Feedback.Count.ToString(),
					"feedbacklist", account.Feedback.Skip((number - 1) * PageSize).Take(PageSize).ToList());
		}
	}

	private string Sign(string json)
	{
		byte[] text = Encoding.UTF8.GetBytes((securityCode + json + securityCode).ToUpper());
		return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(text)).ToLower();
	}

	private static Dictionary<string, string> ParseQuery(string query)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = pair.Split(new[] { '=' }, 2);
			fields[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
		}
		return fields;
	}

	private static string Get(Dictionary<string, string> fields, string name)
	{
		string value;
		return fields.TryGetValue(name, out value) && value != null ? value : "";
	}

	private static Dictionary<string, object> Reward(int type, int itemId, int count)
	{
		return Obj("type", type.ToString(), "itemId", itemId.ToString(), "count", count.ToString());
	}

	private static Dictionary<string, object> Obj(params object[] pairs)
	{
		Dictionary<string, object> obj = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2)
		{
			obj[(string)pairs[i]] = pairs[i + 1];
		}
		return obj;
	}
}
