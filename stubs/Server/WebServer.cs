// Stand-in for the CDN (connect.json, banner and notice JSON, the data map and zip, banner images), the login host's PHP pages and the analytics and bug-report hosts: plain HTTP on loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace StandIn.Server
{
	/// <summary>
	/// Serves HTTP on a loopback port picked at Start, with one background thread per connection:
	/// it reads the header up to the blank line, then up to Content-Length body bytes (none without
	/// that header), cuts an absolute proxy URL down to its path and query, and answers once with
	/// Connection: close. Answer records each request under the GameServer's Sync lock, then
	/// returns the data zip, the fixed PNG for any .png under /img/, or JSON chosen by the last
	/// path segment, where an unknown name gives a 404 with an empty body. The login, sign-up, chat
	/// list, guild chat and gift pages read and change the game server's accounts under that same
	/// lock.
	/// </summary>
	public class WebServer
	{
		// A 1x1 PNG for every banner image.
		static readonly byte[] Image = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

		readonly GameData _data;
		readonly GameServer _game;
		readonly ChatServer _chat;
		readonly ChatServer _guildChat;
		TcpListener _listener;

		// BannerManager.BannerInfos, what the operator puts up: type is the client's Type_EventBanner (1 ImageOnly, 2 WebLink, 3 SceneChange, ...).
		public object Banners = new
		{
			lobby_big = new { type = 2, image_url = "/img/big.png", value = "http://events.example/big" },
			setting_big = new { type = 3, image_url = "/img/setting.png", value = "MedalShop" },
			lobby_small = new[]
			{
				new { type = 1, image_url = "/img/small1.png", value = string.Empty },
				new { type = 2, image_url = "/img/small2.png", value = "http://events.example/small" },
				new { type = 4, image_url = "/img/small3.png", value = "1" },
				new { type = 3, image_url = "/img/small4.png", value = "ScoutScene" },
			},
		};

		// NoticeManager's notice list.
		public object Notices = new[] { new { title = "Welcome", text = "Welcome to Guardian League.", date = "2015-01-01" } };

		// ServerCheck's server_notice, the popup shown before the download; empty shows none (a test sets it).
		public string ServerNotice = string.Empty;

		// "GET /path?query" of every request, in order.
		public readonly List<string> Requests = new List<string>();
		public int Port { get; private set; }

		public WebServer(GameData data, GameServer game, ChatServer chat, ChatServer guildChat)
		{
			_data = data;
			_game = game;
			_chat = chat;
			_guildChat = guildChat;
		}

		public void Start()
		{
			_listener = new TcpListener(IPAddress.Loopback, 0);
			_listener.Start();
			Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true, Name = "web" }.Start();
		}

		public void Stop()
		{
			_listener.Stop();
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				new Thread(() => Serve(client)) { IsBackground = true, Name = "web request" }.Start();
			}
		}

		void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					string head = ReadHead(stream);
					if (head == null)
					{
						return;
					}
					string[] lines = head.Split("\r\n");
					string[] request = lines[0].Split(' ');
					string length = lines.Skip(1).Select(line => line.Split(':', 2)).Where(pair => pair.Length == 2 && pair[0].Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase)).Select(pair => pair[1].Trim()).FirstOrDefault();
					byte[] body = new byte[length == null ? 0 : int.Parse(length)];
					for (int read = 0; read < body.Length;)
					{
						int count = stream.Read(body, read, body.Length - read);
						if (count == 0)
						{
							break;
						}
						read += count;
					}

					// Through a proxy the target is the absolute URL; either way the path is kept.
					string target = request.Length > 1 ? request[1] : "/";
					if (target.StartsWith("http", StringComparison.OrdinalIgnoreCase))
					{
						target = new Uri(target).PathAndQuery;
					}
					string contentType;
					byte[] reply = Answer(request[0], target, body, out contentType);

					string status = reply == null ? "404 Not Found" : "200 OK";
					reply = reply ?? new byte[0];
					byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(header, 0, header.Length);
					stream.Write(reply, 0, reply.Length);
				}
				catch (IOException)
				{
				}
				catch (Exception e)
				{
					Console.WriteLine("web: request failed: " + e);
				}
			}
		}

		static string ReadHead(NetworkStream stream)
		{
			List<byte> head = new List<byte>();
			while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					return null;
				}
				head.Add((byte)b);
			}
			return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
		}

		byte[] Answer(string method, string target, byte[] body, out string contentType)
		{
			int mark = target.IndexOf('?');
			string path = Uri.UnescapeDataString(mark < 0 ? target : target.Substring(0, mark)).Trim();
			Dictionary<string, string> query = Query(mark < 0 ? string.Empty : target.Substring(mark + 1));
			lock (_game.Sync)
			{
				Requests.Add(method + " " + target);
			}

			contentType = "application/json";
			if (path.EndsWith("/data/data.z"))
			{
				contentType = "application/octet-stream";
				return _data.Zip;
			}
			if (path.Contains("/img/") && path.EndsWith(".png"))
			{
				contentType = "image/png";
				return Image;
			}
			object json = Json(path, query);
			return json == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(json));
		}

		static Dictionary<string, string> Query(string query)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				values[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
			}
			return values;
		}

		object Json(string path, Dictionary<string, string> query)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			switch (name)
			{
			// ServerCheck: an empty server_notice lets the client go on to the banner, notice and data entries.
			case "connect.json":
				return new { game = "gl", version = string.Empty, login_url = string.Empty, server_notice = ServerNotice, banner = "/banner.json", notice = "/notice.json", data = "/data.json", resource = string.Empty };
			case "banner.json":
				return Banners;
			case "notice.json":
				return Notices;
			// LocalDataManager.LoadWebZipData: the zip's checksum names the cached file.
			case "data.json":
				return new Dictionary<string, string> { { "/data/data.z", _data.Checksum } };
			case "login.php":
				lock (_game.Sync)
				{
					return Login(query.GetValueOrDefault("UUID") ?? string.Empty);
				}
			case "signup_user.php":
				lock (_game.Sync)
				{
					return SignUp(query.GetValueOrDefault("UUID") ?? string.Empty, query.GetValueOrDefault("Name") ?? string.Empty);
				}
			// Each server row is [name, ip, port, [[chat id, user count], ...]].
			case "cs_list.php":
				lock (_game.Sync)
				{
					return new
					{
						Result = Result.Succeed,
						CHAT_ROOM_USER_LIMIT = _chat.RoomUserLimit,
						servers = _data.Rows("ChatRoomList").Select(row => new object[] { (string)row["server"], "127.0.0.1", _chat.Port, row["list"].Select(id => new[] { (int)id, _chat.CountIn((int)id) }).ToArray() }).ToArray(),
					};
				}
			case "get_gcs.php":
				lock (_game.Sync)
				{
					uint guildId;
					uint.TryParse(query.GetValueOrDefault("GuildId"), out guildId);
					if (!_game.Guilds.ContainsKey(guildId))
					{
						return new { Result = Result.NoGuild };
					}
					return new { Result = Result.Succeed, GuildId = guildId, GCS_IP = "127.0.0.1", GCS_Port = _guildChat.Port, GCS_Name = "guild chat" };
				}
			// DebugManager's bug report (POST) and login-step tracker (GET /?game_id=...&step=N): recorded in Requests.
			case "bugcollect.php":
				return new { Result = Result.Succeed };
			// The operating tool's gift (DebugPanel): a card (item type 4) or pet (5) of the data, one gift in the account's present box.
			case "send_gift.php":
				lock (_game.Sync)
				{
					return SendGift(query);
				}
			case "":
				return query.ContainsKey("step") ? new { Result = Result.Succeed } : null;
			}
			Console.WriteLine("web: no page " + path);
			return null;
		}

		// login.php?UUID=: an unknown UUID is the code's new user (Error_NoUser), which leads to the tutorial and sign-up.
		object Login(string uuid)
		{
			Account account;
			if (!_game.Accounts.TryGetValue(uuid, out account))
			{
				return new { Result = Result.NoUser };
			}
			if (account.Banned != null)
			{
				return new { Result = Result.BanedUser, Baned = account.Banned };
			}
			account.AuthToken = Guid.NewGuid().ToString("N");
			return new { Result = Result.Succeed, account.UserId, account.AuthToken, GS_IP = "127.0.0.1", GS_Port = _game.Port, GS_Name = "game", Baned = (string)null };
		}

		object SendGift(Dictionary<string, string> query)
		{
			Account account = _game.Accounts.GetValueOrDefault(query.GetValueOrDefault("iggid") ?? string.Empty);
			int[] values = new[] { "gifttype", "itemtype", "itemcode", "itemvalue", "itemcount" }.Select(key => { int value; int.TryParse(query.GetValueOrDefault(key), out value); return value; }).ToArray();
			string table = values[1] == 4 ? "Card" : values[1] == 5 ? "Pet" : null;
			if (account == null)
			{
				return new { Result = Result.NoUser };
			}
			if (table == null || _data.Row(table, "index", values[2]) == null || values[4] < 1)
			{
				return new { Result = Result.InputData };
			}
			Gift gift = _game.AddGift(account, values[0], values[1], values[2], values[3], values[4]);
			return new { Result = Result.Succeed, gift.GiftId };
		}

		// signup_user.php?UUID=&Name=: a new account with the data's PlayerInitData; names are 1-18 characters and unique.
		object SignUp(string uuid, string name)
		{
			if (uuid.Length == 0 || _game.Accounts.ContainsKey(uuid))
			{
				return new { Result = Result.DuplicateUUID };
			}
			if (name.Length == 0 || name.Length > 18)
			{
				return new { Result = Result.WrongLengthName };
			}
			if (_game.Accounts.Values.Any(other => other.Name == name))
			{
				return new { Result = Result.DuplicateName };
			}
			Account account = _game.CreateAccount(uuid, name);
			account.AuthToken = Guid.NewGuid().ToString("N");
			return new { Result = Result.Succeed, account.UserId, account.AuthToken, GS_IP = "127.0.0.1", GS_Port = _game.Port, GS_Name = "game" };
		}
	}
}
