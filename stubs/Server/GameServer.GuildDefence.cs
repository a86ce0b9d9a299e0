// Stand-in for the game server's guild pet packets: the two pets a member shares, and the guild's defence team of five picked from them.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		public const int DefenceSlots = 5;

		// The pet a member shares with the guild, or null when the owner has left or no longer shares it.
		OwnedMonster SharedMonster(Guild guild, int owner, ulong serial)
		{
			Account member = guild.Members.Contains(owner) ? AccountById(owner) : null;
			OwnedMonster monster;
			return member != null && member.GuildMonsters.Contains(serial) && member.Monsters.TryGetValue(serial, out monster) ? monster : null;
		}

		// The defence team: [owner, serial, index, size] a slot, zeros for an empty one.
		List<ulong[]> DefenceTeam(Guild guild)
		{
			return guild.Defence.Select(slot =>
			{
				OwnedMonster monster = SharedMonster(guild, (int)slot[0], slot[1]);
				return monster == null ? new ulong[4] : new[] { slot[0], slot[1], (ulong)monster.Index, (ulong)monster.Size };
			}).ToList();
		}

		// 2203 {GuildId} -> the guild's defence team.
		object GetGuildMonsterList(Account account, JObject body)
		{
			Guild guild = Guilds.GetValueOrDefault(body.Value<uint>("GuildId"));
			if (guild == null)
			{
				return new { Result = Result.NoGuild };
			}
			return new { Result = Result.Succeed, GuildMonsterList = DefenceTeam(guild) };
		}

		// 2215 {MonsterIdList}: the player's two shared pets.
		object SetGuildShareMonsterList(Account account, JObject body)
		{
			if (GuildOf(account) == null)
			{
				return new { Result = Result.NotGuildJoin };
			}
			account.GuildMonsters = SharedMonsters(account, body);
			return new { Result = Result.Succeed };
		}

		// 2216 {GuildMonsterList[5][owner, serial]}: the master or manager sets the defence team from the members' shared pets.
		object SetGuildDefenceMonsterList(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			if (guild == null || !IsStaff(guild, account))
			{
				return new { Result = Result.NoAuthorityUser };
			}
			List<List<ulong>> slots = Ids<List<ulong>>(body, "GuildMonsterList");
			if (slots.Count != DefenceSlots || slots.Any(slot => slot.Count != 2))
			{
				return new { Result = Result.InputData };
			}
			List<ulong[]> team = slots.Select(slot => new[] { slot[0], slot[1] }).ToList();
			if (team.Any(slot => slot[1] != 0 && SharedMonster(guild, (int)slot[0], slot[1]) == null))
			{
				return new { Result = Result.NoGuildMonster };
			}
			if (team.Where(slot => slot[1] != 0).GroupBy(slot => slot[1]).Any(same => same.Count() > 1))
			{
				return new { Result = Result.InputData };
			}
			guild.Defence = team;
			return new { Result = Result.Succeed, GuildMonsterList = DefenceTeam(guild) };
		}
	}
}
