// Stand-in for the game server's guild battle packets: the league board, prayers and cheers, and attacks on another guild of the league.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// How long a prayer counts (the client's GuildScene.PRAYER_TIME).
		public const int PrayerSeconds = 600;

		// The client's GuildBattleActionPointData.Type_GuildBattleAction.
		enum BattleAction
		{
			Attack = 1, Pray = 2, Support = 3,
		}

		public void JoinLeague(Guild guild, int leagueId, int leagueLevel)
		{
			guild.LeagueId = leagueId;
			guild.LeagueLevel = leagueLevel;
		}

		// Prayers lapse PrayerSeconds after the last one.
		static void UpdatePrayers(Guild guild, DateTime now)
		{
			if (guild.PrayerExpire <= now)
			{
				guild.PrayerCount = 0;
			}
		}

		static int PrayerSecondsLeft(Guild guild, DateTime now)
		{
			return Math.Max(0, (int)Math.Ceiling((guild.PrayerExpire - now).TotalSeconds));
		}

		// Another member acting carries the guild's combo on; the same member again starts it over (as the client's battle log counts it).
		static void Combo(Guild guild, Account account)
		{
			guild.ComboCount = guild.LastComboUserName == account.Name ? 1 : guild.ComboCount + 1;
			guild.LastComboUserName = account.Name;
		}

		// The player's guild when it plays in a league, else the error.
		Guild LeagueGuild(Account account, out int result)
		{
			Guild guild = GuildOf(account);
			result = guild == null ? Result.NotGuildJoin : guild.LeagueId == 0 ? Result.NotGuildLeagueJoin : Result.Succeed;
			return result == Result.Succeed ? guild : null;
		}

		JObject ActionPoint(BattleAction action)
		{
			return _data.Row("GuildBattleActionPoint", "action", (int)action);
		}

		// Spends the GP of the action's row; false when GP is short.
		static bool SpendGp(Account account, JObject row)
		{
			if (account.Gp < (int)row["cost_gp"])
			{
				return false;
			}
			account.Gp -= (int)row["cost_gp"];
			return true;
		}

		// Spends the action's GP and adds its CP to the player and the guild; false when GP is short.
		bool Act(Account account, Guild guild, BattleAction action)
		{
			JObject row = ActionPoint(action);
			if (!SpendGp(account, row))
			{
				return false;
			}
			account.GuildCp += (int)row["earned_cp"];
			guild.Cp += (int)row["earned_cp"];
			return true;
		}

		// 2306 {LeagueId} -> the league's guilds with their CP, rank, combo, prayers and cheers.
		object GetGuildBattleInfoList(Account account, JObject body)
		{
			int leagueId = body.Value<int>("LeagueId");
			List<Guild> league = Guilds.Values.Where(g => leagueId != 0 && g.LeagueId == leagueId).OrderBy(g => g.GuildId).ToList();
			if (league.Count == 0)
			{
				return new { Result = Result.NoGuildLeague };
			}
			DateTime now = DateTime.UtcNow;
			return new
			{
				Result = Result.Succeed,
				GuildBattleInfoList = league.Select(g =>
				{
					UpdatePrayers(g, now);
					return new
					{
						g.GuildId,
						g.Name,
						g.LeagueId,
						g.LeagueLevel,
						g.Cp,
						g.ComboCount,
						g.LastComboUserName,
						g.LastAttackGuildId,
						g.PrayerCount,
						PrayerExpire = PrayerSecondsLeft(g, now),
						g.CheerCount,
						Rank = 1 + league.Count(other => other.Cp > g.Cp),
					};
				}).ToList(),
			};
		}

		// 2304: a prayer for the guild (its defence pets gain HP while prayers last) -> GP, CP, prayers and the combo.
		object GuildPrayer(Account account, JObject body)
		{
			int result;
			Guild guild = LeagueGuild(account, out result);
			if (guild == null)
			{
				return new { Result = result };
			}
			if (!Act(account, guild, BattleAction.Pray))
			{
				return new { Result = Result.NotEnoughGp };
			}
			DateTime now = DateTime.UtcNow;
			UpdatePrayers(guild, now);
			guild.PrayerCount++;
			guild.PrayerExpire = now.AddSeconds(PrayerSeconds);
			Combo(guild, account);
			return new
			{
				Result = Result.Succeed,
				UserGp = account.Gp,
				UserCp = account.GuildCp,
				GuildCp = guild.Cp,
				guild.PrayerCount,
				PrayerExpire = PrayerSecondsLeft(guild, now),
				guild.ComboCount,
			};
		}

		// 2305: a cheer for the guild (its attackers start with more MP) -> GP, CP, cheers and the combo.
		object GuildCheer(Account account, JObject body)
		{
			int result;
			Guild guild = LeagueGuild(account, out result);
			if (guild == null)
			{
				return new { Result = result };
			}
			if (!Act(account, guild, BattleAction.Support))
			{
				return new { Result = Result.NotEnoughGp };
			}
			guild.CheerCount++;
			Combo(guild, account);
			return new { Result = Result.Succeed, UserGp = account.Gp, UserCp = account.GuildCp, GuildCp = guild.Cp, guild.CheerCount, guild.ComboCount };
		}

		// 2300 {TargetGuildId, Difficulty}: an attack on another guild of the league starts -> GP left, the guild's cheers, the target's
		// prayers, its defence pets [index, size] and its name. The result comes with 2301 or 2302.
		object GuildAttackStart(Account account, JObject body)
		{
			int result;
			Guild guild = LeagueGuild(account, out result);
			if (guild == null)
			{
				return new { Result = result };
			}
			Guild target = Guilds.GetValueOrDefault(body.Value<uint>("TargetGuildId"));
			int difficulty = body.Value<int>("Difficulty");
			if (target == null || target == guild || target.LeagueId != guild.LeagueId)
			{
				return new { Result = Result.NoGuildBattle };
			}
			if (_data.Row("GuildBattleStage", "difficulty", difficulty) == null)
			{
				return new { Result = Result.InputData };
			}
			if (!SpendGp(account, ActionPoint(BattleAction.Attack)))
			{
				return new { Result = Result.NotEnoughGp };
			}
			account.AttackTarget = target.GuildId;
			account.AttackDifficulty = difficulty;
			UpdatePrayers(target, DateTime.UtcNow);
			return new
			{
				Result = Result.Succeed,
				UserGp = account.Gp,
				guild.CheerCount,
				target.PrayerCount,
				MonsterList = DefenceTeam(target).Where(slot => slot[1] != 0).Select(slot => new[] { (int)slot[2], (int)slot[3] }).ToList(),
				EnemyGuildName = target.Name,
			};
		}

		// 2301 {EnemyGuildName}: the attack started was won -> the stage's gold and EXP, the attack's CP; the combo goes on.
		object GuildAttackSuccess(Account account, JObject body)
		{
			Guild guild = GuildOf(account);
			Guild target = Guilds.GetValueOrDefault(account.AttackTarget);
			if (guild == null || target == null)
			{
				return new { Result = Result.NoStartGuildBattle };
			}
			JObject stage = _data.Row("GuildBattleStage", "difficulty", account.AttackDifficulty);
			int earned = (int)ActionPoint(BattleAction.Attack)["earned_cp"];
			account.AttackTarget = 0;
			account.Gold += (int)stage["gold"];
			GainExp(account, (int)stage["exp"]);
			account.GuildCp += earned;
			guild.Cp += earned;
			guild.LastAttackGuildId = (int)target.GuildId;
			Combo(guild, account);
			return new
			{
				Result = Result.Succeed,
				UserGold = account.Gold,
				UserLevel = account.Level,
				UserExp = account.Exp,
				UserBp = account.Bp,
				UserMaxBp = MaxBp(account),
				UserCp = account.GuildCp,
				GuildCp = guild.Cp,
			};
		}

		// 2302: the attack started was lost: the GP stays spent, the stage's gold is still given (the fail popup shows it).
		object GuildAttackFail(Account account, JObject body)
		{
			if (Guilds.GetValueOrDefault(account.AttackTarget) == null)
			{
				return new { Result = Result.NoStartGuildBattle };
			}
			account.AttackTarget = 0;
			account.Gold += (int)_data.Row("GuildBattleStage", "difficulty", account.AttackDifficulty)["gold"];
			return new { Result = Result.Succeed };
		}

		// EXP levels the player up through UserGrowth. A level-up raises AP as much as its maximum, so the AP missing, and the
		// countdown to full the client holds (the clear replies carry none), stay as they were. The last level holds EXP up
		// to its row's max_exp, the client's 100%.
		void GainExp(Account account, int exp)
		{
			account.Exp += exp;
			while (Growth(account.Level + 1) != null && account.Exp >= (int)Growth(account.Level)["max_exp"])
			{
				account.Bp += (int)Growth(account.Level + 1)["max_bp"] - MaxBp(account);
				account.Level++;
			}
			account.Exp = Math.Min(account.Exp, (int)Growth(account.Level)["max_exp"]);
		}
	}
}
