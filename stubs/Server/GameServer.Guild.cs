// Stand-in for the game server's guild packets: create, recommend, search, join requests and replies, members and their roles, settings, leave and disband.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		public const int GuildCreateLevel = 20;
		public const int MaxGuildMembers = 20;
		const int RecommendCount = 10;
		// The client's Type_MsgId of the member logs, and of the push that tells an applicant it was accepted.
		const int MsgMemberJoin = 302, MsgMemberLeave = 303, MsgManagerChange = 304, MsgMasterChange = 305, MsgGuildJoined = 500;
		uint _nextGuildId = 1;

		static long Unix(DateTime time)
		{
			return new DateTimeOffset(DateTime.SpecifyKind(time, DateTimeKind.Utc)).ToUnixTimeSeconds();
		}

		static bool IsStaff(Guild guild, Account account)
		{
			return guild.MasterId == account.UserId || guild.ManagerId == account.UserId;
		}

		// The two pets the player shares with a guild: owned serials of the request, 0 for an empty slot.
		static List<ulong> SharedMonsters(Account account, JObject body)
		{
			return Ids<ulong>(body, "MonsterIdList").Where(account.Monsters.ContainsKey).Concat(new ulong[] { 0, 0 }).Take(2).ToList();
		}

		public void Join(Guild guild, Account account)
		{
			guild.Members.Add(account.UserId);
			account.GuildId = guild.GuildId;
			account.GuildJoined = DateTime.UtcNow;
			account.GuildCp = 0;
			foreach (Guild other in Guilds.Values)
			{
				other.Applicants.Remove(account.UserId);
			}
		}

		void Leave(Guild guild, Account account)
		{
			guild.Members.Remove(account.UserId);
			if (guild.ManagerId == account.UserId)
			{
				guild.ManagerId = 0;
			}
			account.GuildId = 0;
			account.GuildMonsters.Clear();
			account.GuildCp = 0;
			AddGuildLog(guild, MsgMemberLeave, new { UserName = account.Name });
		}

		// 2200 {Name, Policy, Comment, MonsterIdList}: a player of level 20 or more without a guild founds one and is its master.
		object GuildCreate(Account account, JObject body)
		{
			string name = body.Value<string>("Name") ?? string.Empty;
			int policy = body.Value<int>("Policy");
			if (account.GuildId != 0)
			{
				return new { Result = Result.AlreadyGuildJoined };
			}
			if (account.Level < GuildCreateLevel)
			{
				return new { Result = Result.NotEnoughUserLevel };
			}
			if (name.Length < 3 || name.Length > 15)
			{
				return new { Result = Result.WrongLengthName };
			}
			if (Guilds.Values.Any(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
			{
				return new { Result = Result.DuplicateName };
			}
			if (policy != 1 && policy != 2)
			{
				return new { Result = Result.InputData };
			}
			account.GuildMonsters = SharedMonsters(account, body);
			return new { Result = Result.Succeed, GuildInfo = GuildData(CreateGuild(account, name, policy, body.Value<string>("Comment") ?? string.Empty)) };
		}

		public Guild CreateGuild(Account master, string name, int policy, string comment)
		{
			Guild guild = new Guild { GuildId = _nextGuildId++, Name = name, Policy = policy, Comment = comment, MasterId = master.UserId, Created = DateTime.UtcNow };
			Guilds[guild.GuildId] = guild;
			Join(guild, master);
			return guild;
		}

		// 2217 -> guilds with room that the player is not in; 2218 {Name, Policy} -> those whose name holds Name, of that policy (0 any).
		object GetRecommendGuildList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, GuildIdList = Open(account).Take(RecommendCount).Select(g => g.GuildId).ToList() };
		}

		object SearchGuildList(Account account, JObject body)
		{
			string name = body.Value<string>("Name") ?? string.Empty;
			int policy = body.Value<int>("Policy");
			return new
			{
				Result = Result.Succeed,
				GuildIdList = Open(account).Where(g => g.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 && (policy == 0 || g.Policy == policy)).Select(g => g.GuildId).ToList(),
			};
		}

		IEnumerable<Guild> Open(Account account)
		{
			return Guilds.Values.Where(g => g.GuildId != account.GuildId && g.Members.Count < MaxGuildMembers).OrderBy(g => g.GuildId);
		}

		// 2220 {GuildId, MonsterIdList}: the player applies; the master or manager answers with 2221.
		object GuildJoinRequest(Account account, JObject body)
		{
			Guild guild = Guilds.GetValueOrDefault(body.Value<uint>("GuildId"));
			if (account.GuildId != 0)
			{
				return new { Result = Result.AlreadyGuildJoined };
			}
			if (guild == null)
			{
				return new { Result = Result.NoGuild };
			}
			if (guild.Members.Count >= MaxGuildMembers)
			{
				return new { Result = Result.MaxGuildMember };
			}
			account.GuildMonsters = SharedMonsters(account, body);
			if (!guild.Applicants.Contains(account.UserId))
			{
				guild.Applicants.Add(account.UserId);
			}
			return new { Result = Result.Succeed };
		}

		// 2219 -> the applicants, for the master or manager only.
		object GetGuildJoinList(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null)
			{
				return new { Result = Result.NotGuildJoin };
			}
			if (!IsStaff(guild, account))
			{
				return new { Result = Result.NoAuthorityUser };
			}
			return new
			{
				Result = Result.Succeed,
				GuildJoinList = guild.Applicants.Select(AccountById).Select(a => new { a.UserId, a.Name, a.Level, a.LeaderCard, LastLogin = Unix(a.LastLogin) }).ToList(),
			};
		}

		// 2221 {MemberId, Agree}: the applicant joins, or the application is dropped.
		object GuildJoinReply(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			int userId = body.Value<int>("MemberId");
			Account applicant = AccountById(userId);
			if (guild == null || !IsStaff(guild, account))
			{
				return new { Result = Result.NoAuthorityUser };
			}
			if (applicant == null || !guild.Applicants.Remove(userId))
			{
				return new { Result = Result.NoGuildMember };
			}
			if (!body.Value<bool>("Agree"))
			{
				return new { Result = Result.Succeed };
			}
			if (applicant.GuildId != 0)
			{
				return new { Result = Result.AlreadyGuildJoined };
			}
			if (guild.Members.Count >= MaxGuildMembers)
			{
				return new { Result = Result.MaxGuildMember };
			}
			Join(guild, applicant);
			AddGuildLog(guild, MsgMemberJoin, new { UserName = applicant.Name });
			Push(applicant, Message(MsgGuildJoined, 0, new { guild.GuildId }));
			return new { Result = Result.Succeed };
		}

		// 2202 {GuildId} -> the members with their shared pets [serial, index, size].
		object GetGuildMemberList(Account account, JObject body)
		{
			Guild guild = Guilds.GetValueOrDefault(body.Value<uint>("GuildId"));
			if (guild == null)
			{
				return new { Result = Result.NoGuild };
			}
			List<object> list = new List<object>();
			foreach (Account member in guild.Members.Select(AccountById))
			{
				List<ulong[]> monsters = member.GuildMonsters.Select(serial =>
				{
					OwnedMonster monster;
					return member.Monsters.TryGetValue(serial, out monster) ? new[] { serial, (ulong)monster.Index, (ulong)monster.Size } : new ulong[] { 0, 0, 0 };
				}).Concat(new[] { new ulong[] { 0, 0, 0 }, new ulong[] { 0, 0, 0 } }).Take(2).ToList();
				list.Add(new { member.UserId, member.Name, member.Level, member.LeaderCard, Cp = member.GuildCp, MonsterList = monsters, LastLogin = Unix(member.LastLogin), Created = Unix(member.GuildJoined) });
			}
			return new { Result = Result.Succeed, GuildMemberList = list };
		}

		// A member of the requester's guild other than the requester, or null.
		Account OtherMember(Guild guild, Account account, int userId)
		{
			return guild != null && userId != account.UserId && guild.Members.Contains(userId) ? AccountById(userId) : null;
		}

		// 2205 {DelegateId}: the master hands the guild to a member.
		object GuildMasterDelegate(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null || guild.MasterId != account.UserId)
			{
				return new { Result = Result.NoAuthorityUser };
			}
			Account target = OtherMember(guild, account, body.Value<int>("DelegateId"));
			if (target == null)
			{
				return new { Result = Result.NoGuildMember };
			}
			guild.MasterId = target.UserId;
			if (guild.ManagerId == target.UserId)
			{
				guild.ManagerId = 0;
			}
			AddGuildLog(guild, MsgMasterChange, new { UserName = target.Name });
			return new { Result = Result.Succeed };
		}

		// 2204 {ManagerId}: the master appoints the manager; 2206 {DelegateId}: the manager hands the role on.
		object SetGuildManager(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			return guild == null || guild.MasterId != account.UserId ? new { Result = Result.NoAuthorityUser } : Appoint(guild, account, body.Value<int>("ManagerId"));
		}

		object GuildManagerDelegate(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			return guild == null || guild.ManagerId != account.UserId ? new { Result = Result.NoAuthorityUser } : Appoint(guild, account, body.Value<int>("DelegateId"));
		}

		object Appoint(Guild guild, Account account, int userId)
		{
			Account target = OtherMember(guild, account, userId);
			if (target == null || target.UserId == guild.MasterId)
			{
				return new { Result = Result.NoGuildMember };
			}
			guild.ManagerId = target.UserId;
			AddGuildLog(guild, MsgManagerChange, new { UserName = target.Name });
			return new { Result = Result.Succeed };
		}

		// 2211 {BanishId}: the master banishes anyone else, the manager a normal member -> the guild's members and CP.
		object GuildMemberBanish(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null || !IsStaff(guild, account))
			{
				return new { Result = Result.NoAuthorityUser };
			}
			Account target = OtherMember(guild, account, body.Value<int>("BanishId"));
			if (target == null)
			{
				return new { Result = Result.NoGuildMember };
			}
			if (target.UserId == guild.MasterId || (guild.MasterId != account.UserId && target.UserId == guild.ManagerId))
			{
				return new { Result = Result.NoAuthorityUser };
			}
			Leave(guild, target);
			return new { Result = Result.Succeed, MemberCount = guild.Members.Count, GuildCp = guild.Members.Select(AccountById).Sum(a => a.GuildCp) };
		}

		// 2207 {Policy}, 2208 {Comment} (100 characters), 2209 {Memo} (1000), 2210 {BattleWeek} (a bit a day): the master or manager only.
		object SetGuildPolicy(Account account, JObject body)
		{
			int policy = body.Value<int>("Policy");
			return Setting(account, policy == 1 || policy == 2, guild => guild.Policy = policy);
		}

		object SetGuildComment(Account account, JObject body)
		{
			string comment = body.Value<string>("Comment") ?? string.Empty;
			return Setting(account, comment.Length <= 100, guild => guild.Comment = comment);
		}

		object SetGuildMemo(Account account, JObject body)
		{
			string memo = body.Value<string>("Memo") ?? string.Empty;
			return Setting(account, memo.Length <= 1000, guild => guild.Memo = memo);
		}

		// A guild that sets days to attend battles and plays in no league yet joins league 1 at its lowest level (B).
		object SetGuildBattleWeek(Account account, JObject body)
		{
			int week = body.Value<int>("BattleWeek");
			return Setting(account, week >= 0 && week < 128, guild =>
			{
				guild.BattleWeek = week;
				if (week != 0 && guild.LeagueId == 0)
				{
					JoinLeague(guild, 1, 1);
				}
			});
		}

		object Setting(Account account, bool valid, Action<Guild> change)
		{
			Guild guild = GuildOf(account);
			if (guild == null || !IsStaff(guild, account))
			{
				return new { Result = Result.NoAuthorityUser };
			}
			if (!valid)
			{
				return new { Result = Result.InputData };
			}
			change(guild);
			return new { Result = Result.Succeed };
		}

		// 2212: a member other than the master leaves; 2213: the master disbands a guild left with no other member.
		object GuildLeave(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null)
			{
				return new { Result = Result.NotGuildJoin };
			}
			if (guild.MasterId == account.UserId)
			{
				return new { Result = Result.GuildMaster };
			}
			Leave(guild, account);
			return new { Result = Result.Succeed };
		}

		object GuildDisband(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null || guild.MasterId != account.UserId)
			{
				return new { Result = Result.NoAuthorityUser };
			}
			if (guild.Members.Count > 1)
			{
				return new { Result = Result.ExistsMember };
			}
			Leave(guild, account);
			Guilds.Remove(guild.GuildId);
			return new { Result = Result.Succeed };
		}
	}
}
