// Stand-in servers: the login web host and CDN, the game server and the chat servers (loopback only).
namespace StandIn.Server
{
	public class Servers
	{
		public GameData Data { get; private set; }
		public WebServer Web { get; private set; }
		public GameServer Game { get; private set; }
		public ChatServer PublicChat { get; private set; }
		public ChatServer GuildChat { get; private set; }

		// The CDN and login host; a URL to any other host is sent here with its path kept.
		public string WebUrl { get { return "http://127.0.0.1:" + Web.Port; } }
		public int GamePort { get { return Game.Port; } }
		public int PublicChatPort { get { return PublicChat.Port; } }
		public int GuildChatPort { get { return GuildChat.Port; } }

		public void Start(string dataFolder)
		{
			object sync = new object();
			Data = new GameData(dataFolder);
			Game = new GameServer(Data, sync);
			PublicChat = new ChatServer(false, Data, Game, sync);
			GuildChat = new ChatServer(true, Data, Game, sync);
			Web = new WebServer(Data, Game, PublicChat, GuildChat);
			Game.SupportRequested += PublicChat.RequestSupport;
			Game.SupportRequested += GuildChat.RequestSupport;
			Game.GuildLogged += GuildChat.Push;
			Game.Start();
			PublicChat.Start();
			GuildChat.Start();
			Web.Start();
		}

		public void Stop()
		{
			Web.Stop();
			Game.Stop();
			PublicChat.Stop();
			GuildChat.Stop();
		}
	}
}
