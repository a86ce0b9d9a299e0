using System;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn.Server;

// A second player on the stand-in servers: a raw client speaking the 12-byte header framing, logged
// in on the game server and, given a room, joined to that public chat room.
public sealed class OtherPlayer : IDisposable
{
	readonly TcpClient _game;
	readonly TcpClient _chat;
	public readonly Account Account;

	public OtherPlayer(string name, int chatId = 0)
	{
		Servers servers = Player.Servers;
		lock (servers.Game.Sync)
		{
			Account = servers.Game.CreateAccount("uuid-" + name, name);
			Account.AuthToken = "token-" + name;
		}
		_game = new TcpClient("127.0.0.1", servers.GamePort) { ReceiveTimeout = 5000 };
		Call(_game, 1000, new { UUID = Account.UUID, Account.AuthToken });
		if (chatId != 0)
		{
			_chat = new TcpClient("127.0.0.1", servers.PublicChatPort) { ReceiveTimeout = 5000 };
			Call(_chat, 3102, new { Account.UserId, ChatId = chatId, UserName = name, Account.LeaderCard });
		}
	}

	public JObject Game(int id, object body)
	{
		return Call(_game, id, body);
	}

	public JObject Chat(int id, object body)
	{
		return Call(_chat, id, body);
	}

	// The next push (3300) the game server sent this player.
	public JObject GamePush()
	{
		return Read(_game, PacketServer.RecvMsg);
	}

	// The next push (3300) the public chat room sent this player.
	public JObject ChatPush()
	{
		return Read(_chat, PacketServer.RecvMsg);
	}

	static JObject Call(TcpClient client, int id, object body)
	{
		byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
		byte[] frame = new byte[12 + json.Length];
		BitConverter.GetBytes((ushort)id).CopyTo(frame, 0);
		BitConverter.GetBytes((ushort)json.Length).CopyTo(frame, 10);
		json.CopyTo(frame, 12);
		client.GetStream().Write(frame, 0, frame.Length);
		return Read(client, id);
	}

	// Reads frames until one with the id, skipping the others.
	static JObject Read(TcpClient client, int id)
	{
		while (true)
		{
			byte[] header = new byte[12];
			client.GetStream().ReadExactly(header);
			byte[] body = new byte[BitConverter.ToUInt16(header, 10)];
			client.GetStream().ReadExactly(body);
			if (BitConverter.ToUInt16(header, 0) == id)
				return JObject.Parse(Encoding.UTF8.GetString(body));
		}
	}

	public void Dispose()
	{
		_game.Close();
		if (_chat != null)
			_chat.Close();
	}
}
