// Stand-in for the chat servers: the public server's rooms are the ChatRoomList channels, the guild server's rooms are guilds; a message is pushed to every member of the room.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public class ChatServer : PacketServer
	{
		// The client's Type_MsgId for a chat line and a support request.
		const int MsgChat = 10;
		const int MsgGuildChat = 20;
		const int MsgSupportRequest = 200;
		const int MsgGuildSupportRequest = 210;
		// A room holds this many users (cs_list.php reports it).
		public int RoomUserLimit = 50;

		class Member
		{
			public int UserId;
			public string UserName;
			public int LeaderCard;
			public long Room;
		}

		readonly Dictionary<Session, Member> _members = new Dictionary<Session, Member>();
		readonly GameServer _game;
		readonly bool _guild;
		readonly HashSet<long> _channels = new HashSet<long>();

		public ChatServer(bool guild, GameData data, GameServer game, object sync) : base(guild ? "guild chat" : "chat", sync)
		{
			_game = game;
			_guild = guild;
			if (guild)
			{
				handlers[3202] = GuildChatJoin;
				handlers[3201] = (session, body) => Say(session, body.Value<uint>("GuildId"), MsgGuildChat, body.Value<string>("Msg"));
				handlers[3205] = (session, body) => SetLeaderCard(session, body.Value<uint>("GuildId"), body.Value<int>("LeaderCard"));
			}
			else
			{
				foreach (JObject row in data.Rows("ChatRoomList"))
				{
					foreach (int channel in row["list"])
					{
						_channels.Add(channel);
					}
				}
				handlers[3102] = ChatRoomJoin;
				handlers[3101] = (session, body) => Say(session, body.Value<int>("ChatId"), MsgChat, body.Value<string>("Msg"));
				handlers[3105] = (session, body) => SetLeaderCard(session, body.Value<int>("ChatId"), body.Value<int>("LeaderCard"));
			}
		}

		public int CountIn(long room)
		{
			return _members.Values.Count(member => member.Room == room);
		}

		void Join(Session session, JObject body, long room)
		{
			_members[session] = new Member { UserId = body.Value<int>("UserId"), UserName = body.Value<string>("UserName"), LeaderCard = body.Value<int>("LeaderCard"), Room = room };
			Account account = _game.AccountById(body.Value<int>("UserId"));
			if (!_guild && account != null)
			{
				account.ChatId = (int)room;
			}
		}

		// 3102 {ChatId, UserName, LeaderCard} -> {ChatId}; an unknown or full channel refuses the join.
		object ChatRoomJoin(Session session, JObject body)
		{
			int chatId = body.Value<int>("ChatId");
			Member member;
			bool inRoom = _members.TryGetValue(session, out member) && member.Room == chatId;
			if (!_channels.Contains(chatId) || (!inRoom && CountIn(chatId) >= RoomUserLimit))
			{
				return new { Result = Result.CanNotJoinChatRoom, ChatId = chatId };
			}
			Join(session, body, chatId);
			return new { Result = Result.Succeed, ChatId = chatId };
		}

		// 3202 {GuildId, UserName, LeaderCard}: only a member of that guild joins its room.
		object GuildChatJoin(Session session, JObject body)
		{
			uint guildId = body.Value<uint>("GuildId");
			Account account = _game.AccountById(body.Value<int>("UserId"));
			if (account == null || guildId == 0 || account.GuildId != guildId)
			{
				return new { Result = Result.NotGuildJoin };
			}
			Join(session, body, guildId);
			return new { Result = Result.Succeed };
		}

		object Say(Session session, long room, int msgId, string text)
		{
			Member member;
			if (!_members.TryGetValue(session, out member) || member.Room != room)
			{
				return new { Result = Result.InputData };
			}
			Push(room, Message(msgId, _game.NextLogId(), new { member.UserId, member.UserName, member.LeaderCard, Msg = text }));
			return new { Result = Result.Succeed };
		}

		public void Push(long room, object message)
		{
			foreach (KeyValuePair<Session, Member> pair in _members)
			{
				if (pair.Value.Room == room)
				{
					pair.Key.Send(RecvMsg, message);
				}
			}
		}

		// A player's stage start asks the room they chat in, or their guild's room, for support.
		public void RequestSupport(Account requester, int stageIndex)
		{
			Member member = _members.Values.FirstOrDefault(m => m.UserId == requester.UserId);
			long room = _guild ? requester.GuildId : member == null ? 0 : member.Room;
			if (room != 0)
			{
				Push(room, Message(_guild ? MsgGuildSupportRequest : MsgSupportRequest, _game.NextLogId(), new { requester.UserId, UserName = requester.Name, requester.LeaderCard, StageIndex = stageIndex }));
			}
		}

		object SetLeaderCard(Session session, long room, int leaderCard)
		{
			Member member;
			if (!_members.TryGetValue(session, out member) || member.Room != room)
			{
				return new { Result = Result.InputData };
			}
			member.LeaderCard = leaderCard;
			return new { Result = Result.Succeed };
		}

		protected override void Closed(Session session)
		{
			_members.Remove(session);
		}
	}
}
