// Stand-in for the Android device behind com.unity3d.player.UnityPlayer.currentActivity, with its JALVEDOR sign-in SDK and Google billing: answers each AndroidManager call a frame later through SendMessage, as the Java side's UnitySendMessage did.
using System;
using System.Collections.Generic;
using System.IO;
using JsonFx.Json;
using UnityEngine;

namespace StandIn
{
	public class Activity : AndroidJavaObject
	{
		public static readonly Activity Current = new Activity();

		// The folder holding the game data tables; the store catalogue is its CashShopItem.json.
		public static string DataFolder = "Resources/Data";

		// The billing service answers every purchase unpaid; only a test sets this.
		public static bool PurchasePays;

		// Told of each paid purchase (server name, user id, product id), as the billing service tells the game's servers.
		public static Action<string, string, string> Paid;

		// The publisher's back end announcing an hour of maintenance with this notice (a test's setting).
		public static string Maintenance;

		// App config values set over the operator's (e.g. RateShowFlag or ShowNotice "0", which turns it off); a test sets them.
		public static readonly Dictionary<string, string> Config = new Dictionary<string, string>();

		Activity() : base("com.unity3d.player.UnityPlayerActivity")
		{
		}

		public override void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + methodName + (args.Length > 0 ? " " + string.Join(", ", args) : ""));
			switch (methodName)
			{
				case "JALVEDORAppConfig":
					Reply("ResponseAppConfig", AppConfig());
					break;
				case "JALVEDORLanunch":
					Reply("ResponseReadAccessKey", Account.Load().SignedKey);
					break;
				case "JALVEDORLogin":
					Reply("ResponseLogin", GuestLogin());
					break;
				case "JALVEDORGuestLogin":
					Reply("ResponseGuestLogin", GuestLogin());
					break;
				// No Google account on this device: linking ends not linked, and switching can only choose the guest.
				case "LinkGoogleAccount":
					Reply("ResponseLinkGoogleAccount", "NONE&");
					break;
				case "SwitchGoogleAccount":
					Reply("ResponseSwitchGoogleAccount", "GUEST&");
					break;
				case "GetPurchaseItemList":
					List<string> items = Catalogue();
					if (items.Count == 0)
					{
						Debug.Log("Android: the store has no products");
					}
					foreach (string item in items)
					{
						Reply("ResponseGetPurchaseItemList", item);
					}
					break;
				case "Purchase":
					Reply("ResponsePruchase", PurchasePays ? "succeed" : "cancelled");
					if (PurchasePays && Paid != null)
					{
						Paid((string)args[0], (string)args[1], (string)args[2]);
					}
					break;
				default:
					Debug.Log("Android: " + methodName + " has no answer");
					break;
			}
		}

		static string AppConfig()
		{
			Dictionary<string, object> update = new Dictionary<string, object>();
			foreach (string name in new string[] { "StartTime", "EndTime", "MaintainContent", "Version", "VersionPrompt", "VersionCompel", "Size", "Content", "CompelContent" })
			{
				update[name] = "";
			}
			foreach (string flag in new string[] { "isMaintain", "CashShowFlag", "OfferShowFlag", "LoginTrackFlag", "BugCollectFlag" })
			{
				update[flag] = "0";
			}
			// The operator's startup notice, and the rating reward with the store link it opens.
			update["ShowNotice"] = "1";
			update["NoticeContent"] = "<p>Welcome back!</p>";
			update["RateShowFlag"] = "1";
			update["Url"] = "market://details?id=gl";
			if (Maintenance != null)
			{
				update["isMaintain"] = "1";
				update["MaintainContent"] = Maintenance;
				update["EndTime"] = DateTime.UtcNow.AddHours(-4).ToString("yyyy-MM-dd HH:mm:ss");
			}
			foreach (KeyValuePair<string, string> value in Config)
			{
				update[value.Key] = value.Value;
			}
			Dictionary<string, object> server = new Dictionary<string, object>();
			server["Url"] = Web.Host + "/gl";
			Dictionary<string, object> config = new Dictionary<string, object>();
			config["Update"] = update;
			config["LoginServer"] = new object[] { server };
			return JsonWriter.Serialize(config);
		}

		// AccessKey&JalvedorId&Bind&LoginType&Email&Language&DeviceType&OSVersion&ForumURL&GameId&AndroidId&SendATicketURL
		static string GuestLogin()
		{
			Account account = Account.Load();
			return string.Join("&", new string[] { Guid.NewGuid().ToString("N"), account.GuestId, "false", "GUEST", "", "en", "StandIn", Environment.OSVersion.Version.ToString(), Web.Host + "/forum", "1", account.DeviceId, Web.Host + "/ticket" });
		}

		// One answer a product: index&count&id&title&flag&point&price, index from 1.
		static List<string> Catalogue()
		{
			List<string> items = new List<string>();
			string file = Path.Combine(DataFolder, "CashShopItem.json");
			if (!File.Exists(file))
			{
				return items;
			}
			Dictionary<string, object> table = (Dictionary<string, object>)JsonReader.Deserialize(File.ReadAllText(file));
			Dictionary<string, object>[] rows = table["data"] as Dictionary<string, object>[];
			if (rows == null)
			{
				return items;
			}
			for (int i = 0; i < rows.Length; i++)
			{
				string count = Convert.ToString(rows[i]["item_count"]);
				string price = Convert.ToString(rows[i]["cash"]) + " " + Convert.ToString(rows[i]["currency"]);
				items.Add((i + 1) + "&" + rows.Length + "&" + Convert.ToString(rows[i]["item_id"]) + "&" + count + " Diamonds&1&" + count + "&" + price);
			}
			return items;
		}

		// The answer goes to the object holding AndroidManager, found when it is delivered.
		static void Reply(string method, string answer)
		{
			Host.Post(delegate
			{
				foreach (GameObject root in Loop.roots.ToArray())
				{
					if (root != null && root.GetComponent("AndroidManager") != null)
					{
						root.SendMessage(method, answer);
						return;
					}
				}
				Debug.Log("Android: no AndroidManager for " + method);
			});
		}

		// The guest account of this device, kept under persistentDataPath.
		class Account
		{
			public string DeviceId;
			public string GuestId;
			public string SignedKey;

			public static Account Load()
			{
				string file = Path.Combine(Application.persistentDataPath, "device-account.json");
				if (File.Exists(file))
				{
					return JsonReader.Deserialize<Account>(File.ReadAllText(file));
				}
				Account account = new Account();
				account.DeviceId = Guid.NewGuid().ToString("N").Substring(0, 16);
				account.GuestId = Guid.NewGuid().ToString();
				account.SignedKey = Guid.NewGuid().ToString("N");
				File.WriteAllText(file, JsonWriter.Serialize(account));
				return account;
			}
		}
	}
}
