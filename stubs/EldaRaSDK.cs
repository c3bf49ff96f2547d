// Stand-in for the platform's sign-in and billing SDK: settings from the environment, the signed-in account,
// the session the game fills, and purchases that are recorded but never paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public static class EldaRaSDK
{
	public class Order
	{
		public string Json;
		public bool Paid;
	}

	public static string MainServerURL = Env("ELDARA_MAIN_URL", "http://127.0.0.1:" + Env("PLATFORM_PORT", "18080") + "/");
	public static string SCURITYCODE = Env("ELDARA_SECURITY_CODE", "eldara-local-code");
	public static string PartnerId = Env("ELDARA_PARTNER_ID", "1");
	public static string PartnerOpenId = Env("ELDARA_PARTNER_OPENID", "");
	public static string Version = Env("ELDARA_VERSION", "1.0.0");
	public static string SdkVersion = Env("ELDARA_SDK_VERSION", "1.0");
	public static string AppstoreCallbackURL = MainServerURL + "order/appstore";
	public static bool SDKDebug = Environment.GetEnvironmentVariable("ELDARA_DEBUG") == "1";
	public static bool IsAppstoreReview;
	public static bool IsAppstorePayType;

	public static string SessionId;
	public static string AccountId;
	public static string UserName;
	public static string UserId;
	public static string AreaId;
	public static string AreaName;
	public static string NickName;
	public static string RoleLevel;

	public static Hashtable TokenNode = new Hashtable
	{
		{ "username", Env("ELDARA_USER", "player1") },
		{ "token", Env("ELDARA_TOKEN", Guid.NewGuid().ToString("N")) }
	};
	public static Hashtable DeviceInfoNode = new Hashtable();
	public static string UserInfo;
	public static List<Order> Orders = new List<Order>();

	public static void getDeviceInfo()
	{
		DeviceInfoNode["os"] = Environment.OSVersion.ToString();
		DeviceInfoNode["device_name"] = Environment.MachineName;
		DeviceInfoNode["processor_count"] = Environment.ProcessorCount.ToString();
		DeviceInfoNode["language"] = CultureInfo.CurrentCulture.Name;
	}

	public static void setUserInfo(string info)
	{
		UserInfo = info;
	}

	public static void buyEldaRaSDK(string orderJson)
	{
		Order order = new Order();
		order.Json = orderJson;
		Orders.Add(order);
	}

	private static string Env(string name, string fallback)
	{
		string value = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}
}
