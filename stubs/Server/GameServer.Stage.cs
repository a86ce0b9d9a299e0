// Stand-in for the game server's stage packets: AP refill with gems and stage sweep, with the rewards worked out from data/Stage.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		const int DropMonsterSize = 1000;
		readonly Random _random = new Random();

		// What a stage drops, rolled from its row: a monster, a rune and upgrade stones (index -> count).
		class StageDrops
		{
			public int Monster;
			public int Rune;
			public Dictionary<int, int> Stones = new Dictionary<int, int>();
		}

		// 1630: spends the Consts' gems and fills AP to the level's maximum.
		object BpCharge(Account account, JObject body)
		{
			DateTime now = DateTime.UtcNow;
			UpdateBp(account, now);
			if (account.Diamond < BpChargeGemValue)
			{
				return new { Result = Result.NotEnoughDiamond };
			}
			account.Diamond -= BpChargeGemValue;
			account.Bp = Math.Max(account.Bp, MaxBp(account));
			account.BpTime = now;
			return new { Result = Result.Succeed, UserDiamond = account.Diamond, UserBp = account.Bp };
		}

		// 1704 {StageIndex}: a difficulty cleared before is played out at once: its AP spent, its gold, EXP, guild stuff and drops granted.
		object StageSweep(Account account, JObject body)
		{
			JObject stage = _data.Row("Stage", "index", body.Value<int>("StageIndex"));
			if (stage == null)
			{
				return new { Result = Result.NoData };
			}
			if ((ClearFlags(account, stage) & (1 << (int)stage["difficulty"])) == 0)
			{
				return new { Result = Result.NoCleardCurStage };
			}
			DateTime now = DateTime.UtcNow;
			UpdateBp(account, now);
			if (account.Bp < (int)stage["use_bp"])
			{
				return new { Result = Result.NotEnoughBp };
			}
			account.Bp -= (int)stage["use_bp"];
			StageDrops drops = RollDrops(stage);
			GainStage(account, stage);
			return new
			{
				Result = Result.Succeed,
				UserGold = account.Gold,
				UserLevel = account.Level,
				UserExp = account.Exp,
				UserBp = account.Bp,
				UserMaxBp = MaxBp(account),
				ChargeBp = ChargeBp(account, now),
				UserGp = account.Gp,
				UserGuildStuff = account.GuildStuff,
				DropMonster = GrantMonster(account, drops.Monster),
				DropRune = GrantRune(account, drops.Rune),
				DropUpgradeStoneList = GrantStones(account, drops.Stones),
			};
		}

		// The stage's difficulty flags the account has cleared (2 Easy, 4 Normal, 8 Hard).
		static int ClearFlags(Account account, JObject stage)
		{
			SortedDictionary<int, SortedDictionary<int, int>> areas;
			SortedDictionary<int, int> stages;
			int flags;
			if (account.ClearedStages.TryGetValue((int)stage["local"], out areas) && areas.TryGetValue((int)stage["area"], out stages)
				&& stages.TryGetValue((int)stage["stage"], out flags))
			{
				return flags;
			}
			return 0;
		}

		// Each drop list is rolled with its probability (percent), then one entry by the entries' weights.
		StageDrops RollDrops(JObject stage)
		{
			StageDrops drops = new StageDrops();
			drops.Monster = Roll(stage, "drop_monster_probability", "drop_monster_list");
			drops.Rune = Roll(stage, "drop_rune_probability", "drop_rune_list");
			int stone = Roll(stage, "drop_upgrade_probability", "drop_upgrade_list");
			if (stone != 0)
			{
				drops.Stones[stone] = 1;
			}
			return drops;
		}

		int Roll(JObject stage, string probability, string list)
		{
			JArray entries = stage[list] as JArray;
			if (entries == null || entries.Count == 0 || _random.Next(100) >= (int)stage[probability])
			{
				return 0;
			}
			int pick = _random.Next(entries.Sum(e => (int)e[1]));
			foreach (JArray entry in entries)
			{
				pick -= (int)entry[1];
				if (pick < 0)
				{
					return (int)entry[0];
				}
			}
			return 0;
		}

		// The stage row's gold, guild stuff and EXP, levelling up through UserGrowth.
		void GainStage(Account account, JObject stage)
		{
			account.Gold += (int)stage["gold"];
			account.GuildStuff += (int)stage["stuff"];
			account.Exp += (int)stage["exp"];
			while (Growth(account.Level + 1) != null && account.Exp >= (int)Growth(account.Level)["max_exp"])
			{
				account.Level++;
			}
		}

		// [serial, index, size] of the monster added, or empty.
		List<ulong> GrantMonster(Account account, int index)
		{
			if (index == 0)
			{
				return new List<ulong>();
			}
			AddMonster(account, index, DropMonsterSize);
			OwnedMonster monster = account.Monsters.Values.Last();
			return new List<ulong> { monster.Serial, (ulong)monster.Index, (ulong)monster.Size };
		}

		// [serial, index, power] of the rune added (the Rune row's least power), or empty.
		List<ulong> GrantRune(Account account, int index)
		{
			JObject row = index == 0 ? null : _data.Row("Rune", "index", index);
			if (row == null)
			{
				return new List<ulong>();
			}
			AddRune(account, index, (int)row["min"]);
			OwnedRune rune = account.Runes.Values.Last();
			return new List<ulong> { rune.Serial, (ulong)rune.Index, (ulong)rune.Power };
		}

		List<int[]> GrantStones(Account account, Dictionary<int, int> stones)
		{
			foreach (KeyValuePair<int, int> stone in stones)
			{
				Add(account.UpgradeStones, stone.Key, stone.Value);
			}
			return stones.Select(stone => new[] { stone.Key, stone.Value }).ToList();
		}
	}
}
