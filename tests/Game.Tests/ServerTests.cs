using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn.Server;
using Xunit;

public class ServerTests
{
	static string DataFolder()
	{
		string folder = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(folder, "Game.sln")))
		{
			folder = Path.GetDirectoryName(folder);
		}
		return Path.Combine(folder, "data");
	}

	static JObject Get(string url)
	{
		using (HttpClient http = new HttpClient())
		{
			return JObject.Parse(http.GetStringAsync(url).Result);
		}
	}

	// One request and its reply through the 12-byte header framing.
	static JObject Call(NetworkStream stream, int id, object body, out int replyId)
	{
		byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
		byte[] frame = new byte[12 + json.Length];
		BitConverter.GetBytes((ushort)id).CopyTo(frame, 0);
		BitConverter.GetBytes((ushort)json.Length).CopyTo(frame, 10);
		json.CopyTo(frame, 12);
		stream.Write(frame, 0, frame.Length);

		byte[] header = new byte[12];
		stream.ReadExactly(header);
		replyId = BitConverter.ToUInt16(header, 0);
		byte[] reply = new byte[BitConverter.ToUInt16(header, 10)];
		stream.ReadExactly(reply);
		return JObject.Parse(Encoding.UTF8.GetString(reply));
	}

	[Fact]
	public void ANewUuidSignsUpAndItsLoginReturnsTheAccount()
	{
		Servers servers = new Servers();
		servers.Start(DataFolder());
		try
		{
			Assert.Equal(5, (int)Get(servers.WebUrl + "/gl/login.php?UUID=newcomer")["Result"]);
			JObject signUp = Get(servers.WebUrl + "/gl/signup_user.php?UUID=newcomer&Name=Tester");
			Assert.Equal(0, (int)signUp["Result"]);
			Assert.Equal(servers.GamePort, (int)signUp["GS_Port"]);

			using (TcpClient client = new TcpClient((string)signUp["GS_IP"], (int)signUp["GS_Port"]))
			{
				int id;
				JObject login = Call(client.GetStream(), 1000, new { UUID = "newcomer", AuthToken = (string)signUp["AuthToken"], UserId = (int)signUp["UserId"] }, out id);
				Account account = servers.Game.Accounts["newcomer"];
				JObject user = (JObject)login["UserInfo"];
				Assert.Equal(1000, id);
				Assert.Equal(0, (int)login["Result"]);
				Assert.Equal(3, login["Consts"].Count());
				Assert.Equal(1, (int)login["Attend"]);
				Assert.Equal("Tester", (string)user["Name"]);
				Assert.Equal(account.Gold, (long)user["Gold"]);
				Assert.Equal(account.Diamond, (int)user["Diamond"]);
				Assert.Equal(account.Level, (int)user["Level"]);
				Assert.Equal(11000001, (int)user["LeaderCard"]);

				JObject cards = Call(client.GetStream(), 1210, new { UserId = account.UserId }, out id);
				Assert.Equal(account.Cards.Keys.OrderBy(x => x), cards["CardIndexList"].ToObject<List<int>>().OrderBy(x => x));
			}
		}
		finally
		{
			servers.Stop();
		}
	}

	[Fact]
	public void AnUnknownPacketGetsAnErrorResult()
	{
		Servers servers = new Servers();
		servers.Start(DataFolder());
		try
		{
			using (TcpClient client = new TcpClient("127.0.0.1", servers.GamePort))
			{
				int id;
				JObject reply = Call(client.GetStream(), 4242, new { UserId = 0 }, out id);
				Assert.Equal(4242, id);
				Assert.NotEqual(0, (int)reply["Result"]);
				lock (servers.Game.Sync)
				{
					Assert.Contains(servers.Game.Received, packet => packet.Id == 4242);
				}
			}
		}
		finally
		{
			servers.Stop();
		}
	}
}
