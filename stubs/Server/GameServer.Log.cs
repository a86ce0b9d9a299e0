// Stand-in for the game server's log panel packets: guild logs (3000, 3001) and battle support (3400, the support pushes).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The client's Type_MsgId for a supporter joining, and the log ranges of PacketGetGuildLogIdList's MsgType 1 and 2.
		const int MsgSupportResponse = 220;
		const int MsgGuildLogFirst = 301, MsgGuildLogLast = 306, MsgGuildBattleFirst = 401, MsgGuildBattleLast = 405;
		// A support request stands as long as the client counts it down (LogManager.LogData).
		public const int SupportSeconds = 120;

		ulong _logId;

		// A stage start's support request goes to the chat servers (Servers joins them); a guild log line to the guild's chat room.
		public event Action<Account, int> SupportRequested;
		public event Action<long, object> GuildLogged;

		// Pushed log lines (chat, support, guild logs) are numbered in one sequence, as the client keys its rows by it.
		public ulong NextLogId()
		{
			return ++_logId;
		}

		// The stage start calls this: the player's chat room and guild are asked for support.
		public void RequestSupport(Account account, int stageIndex)
		{
			account.SupportStage = stageIndex;
			account.SupportRequested = DateTime.UtcNow;
			account.Supporters.Clear();
			if (SupportRequested != null)
			{
				SupportRequested(account, stageIndex);
			}
		}

		// A guild event (the client's GLog_* and battle Type_MsgId) is kept for 3000/3001 and pushed to the guild's chat room.
		public void AddGuildLog(Guild guild, int msgId, object data)
		{
			GuildLog log = new GuildLog { LogId = NextLogId(), MsgId = msgId, Data = data, Created = DateTime.UtcNow };
			guild.Logs.Add(log);
			if (GuildLogged != null)
			{
				GuildLogged(guild.GuildId, LogMessage(log));
			}
		}

		static object LogMessage(GuildLog log)
		{
			return new { Result = Result.Succeed, log.MsgId, Created = new DateTimeOffset(log.Created).ToUnixTimeSeconds(), log.LogId, log.Data };
		}

		// 3000 {GuildId, LastLogId, MsgType}: a page of the guild's log ids after the last one, of guild logs (1) or battle logs (2).
		object GetGuildLogIdList(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null || guild.GuildId != body.Value<uint>("GuildId"))
			{
				return new { Result = Result.NotGuildJoin };
			}
			bool battle = body.Value<int>("MsgType") == 2;
			ulong last = body.Value<ulong>("LastLogId");
			List<ulong> ids = guild.Logs.Where(log => log.LogId > last && (battle
				? log.MsgId >= MsgGuildBattleFirst && log.MsgId <= MsgGuildBattleLast
				: log.MsgId >= MsgGuildLogFirst && log.MsgId <= MsgGuildLogLast)).Select(log => log.LogId).Take(CountPerPage).ToList();
			return new { Result = Result.Succeed, GuildLogIdList = ids, CountPerPage };
		}

		// 3001 {LogId} -> the log line of the player's guild.
		object GetGuildLogInfo(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			GuildLog log = guild == null ? null : guild.Logs.FirstOrDefault(l => l.LogId == body.Value<ulong>("LogId"));
			if (log == null)
			{
				return new { Result = Result.NoData };
			}
			return new { Result = Result.Succeed, GuildLogInfo = LogMessage(log) };
		}

		// 3400 {TargetUserId, StageIndex}: answering a standing request costs the stage's AP and pays its gold;
		// the requester is told who joined (Support_Response).
		object ResponseBattleSupport(Account account, JObject body)
		{
			Account target = AccountById(body.Value<int>("TargetUserId"));
			int stageIndex = body.Value<int>("StageIndex");
			DateTime now = DateTime.UtcNow;
			if (target == null)
			{
				return new { Result = Result.NoUser };
			}
			if (target.SupportStage != stageIndex || (now - target.SupportRequested).TotalSeconds > SupportSeconds)
			{
				return new { Result = Result.ExpiredTime };
			}
			if (target.Supporters.Contains(account.UserId))
			{
				return new { Result = Result.AlreadyReceived };
			}
			JObject stage = _data.Row("Stage", "index", stageIndex);
			if (stage == null)
			{
				return new { Result = Result.NoData };
			}
			UpdateBp(account, now);
			if (account.Bp < (int)stage["use_bp"])
			{
				return new { Result = Result.NotEnoughBp };
			}
			account.Bp -= (int)stage["use_bp"];
			account.Gold += (int)stage["gold"];
			target.Supporters.Add(account.UserId);

			OwnedCard leader;
			account.Cards.TryGetValue(account.LeaderCard, out leader);
			Push(target, Message(MsgSupportResponse, NextLogId(), new { UserName = account.Name, account.LeaderCard, LeaderLevel = leader == null ? 1 : leader.Level, StageIndex = stageIndex }));
			return new { Result = Result.Succeed, UserBp = account.Bp, UserGold = account.Gold, UserDiamond = account.Diamond, UserMedal = account.Medal, ChargeBp = ChargeBp(account, now) };
		}
	}
}
