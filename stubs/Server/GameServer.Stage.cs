// Stand-in for the game server's stage packets: AP refill with gems, stage start, clear, fail, continue
// and sweep, with the waves, drops and rewards worked out from data/Stage and data/StageWave.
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

		// 1700 {StageIndex, CardIndexList}: spends the stage's AP and gives its waves (StageWave rows) and the drops decided now.
		object StageStart(Account account, JObject body)
		{
			JObject stage = _data.Row("Stage", "index", body.Value<int>("StageIndex"));
			if (stage == null)
			{
				return new { Result = Result.NoData };
			}
			if (Ids<int>(body, "CardIndexList").Any(card => card != 0 && !account.Cards.ContainsKey(card)))
			{
				return new { Result = Result.NoCard };
			}
			DateTime now = DateTime.UtcNow;
			object spent = SpendBp(account, stage, now);
			if (spent != null)
			{
				return spent;
			}
			StagePlay play = Play(account, stage);
			List<JObject> waves = Waves(stage);
			return new
			{
				Result = Result.Succeed,
				UserBp = account.Bp,
				UserGp = account.Gp,
				ChargeBp = ChargeBp(account, now),
				Boss = 0,
				StageGoldList = waves.Select(wave => (int)wave["gold"]).ToList(),
				StageGuildStuffList = waves.Select(wave => (int)wave["stuff"]).ToList(),
				StageMonsterList = waves.Select(wave => wave["monsters"]).ToList(),
				StageFeverList = waves.Select(wave => (int)wave["time"]).ToList(),
				DropMonster = play.Monster == 0 ? new List<int>() : new List<int> { play.Monster, DropMonsterSize },
				DropRune = play.Rune == 0 ? new List<int>() : new List<int> { play.Rune, RunePower(play.Rune) },
				DropUpgradeStoneList = play.Stones.Select(stone => new[] { stone.Key, stone.Value }).ToList(),
			};
		}

		// 1701: the started stage is cleared: its rewards and drops granted and its difficulty marked cleared.
		object StageClear(Account account, JObject body)
		{
			StagePlay play = account.Playing;
			if (play == null)
			{
				return new { Result = Result.NoStartStage };
			}
			account.Playing = null;
			GainStage(account, play.Stage);
			MarkCleared(account, play.Stage);
			List<ulong> monster = GrantMonster(account, play.Monster);
			List<ulong> rune = GrantRune(account, play.Rune);
			GrantStones(account, play.Stones);
			return new
			{
				Result = Result.Succeed,
				UserGold = account.Gold,
				UserLevel = account.Level,
				UserExp = account.Exp,
				UserBp = account.Bp,
				UserMaxBp = MaxBp(account),
				UserGuildStuff = account.GuildStuff,
				NewMonsterId = monster.Count == 0 ? 0 : monster[0],
				NewRuneId = rune.Count == 0 ? 0 : rune[0],
				LogDataList = new List<List<int>>(),
			};
		}

		// 1702: the started stage is given up; its AP stays spent.
		object StageFail(Account account, JObject body)
		{
			if (account.Playing == null)
			{
				return new { Result = Result.NoStartStage };
			}
			account.Playing = null;
			return new { Result = Result.Succeed };
		}

		// 1703: the started stage goes on after a fail for the Consts' gems.
		object StageContinue(Account account, JObject body)
		{
			if (account.Playing == null)
			{
				return new { Result = Result.NoStartStage };
			}
			if (account.Diamond < StageContinueGemValue)
			{
				return new { Result = Result.NotEnoughDiamond };
			}
			account.Diamond -= StageContinueGemValue;
			return new { Result = Result.Succeed, UserDiamond = account.Diamond };
		}

		// 1704 {StageIndex}: a difficulty cleared before is played out at once: its AP spent, its rewards and drops granted.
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
			object spent = SpendBp(account, stage, now);
			if (spent != null)
			{
				return spent;
			}
			StagePlay play = Play(account, stage);
			account.Playing = null;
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
				DropMonster = GrantMonster(account, play.Monster),
				DropRune = GrantRune(account, play.Rune),
				DropUpgradeStoneList = GrantStones(account, play.Stones),
			};
		}

		// Null when the stage's AP is spent, else the error.
		object SpendBp(Account account, JObject stage, DateTime now)
		{
			UpdateBp(account, now);
			if (account.Bp < (int)stage["use_bp"])
			{
				return new { Result = Result.NotEnoughBp };
			}
			account.Bp -= (int)stage["use_bp"];
			return null;
		}

		List<JObject> Waves(JObject stage)
		{
			return stage["wave_list"].Select(wave => _data.Row("StageWave", "index", (int)wave)).ToList();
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

		static void MarkCleared(Account account, JObject stage)
		{
			int local = (int)stage["local"], area = (int)stage["area"];
			if (!account.ClearedStages.ContainsKey(local))
			{
				account.ClearedStages[local] = new SortedDictionary<int, SortedDictionary<int, int>>();
			}
			if (!account.ClearedStages[local].ContainsKey(area))
			{
				account.ClearedStages[local][area] = new SortedDictionary<int, int>();
			}
			account.ClearedStages[local][area][(int)stage["stage"]] = ClearFlags(account, stage) | 1 << (int)stage["difficulty"];
		}

		// Starts the stage: each drop list rolled with its probability (percent), then one entry by the entries' weights.
		StagePlay Play(Account account, JObject stage)
		{
			StagePlay play = new StagePlay { Stage = stage };
			play.Monster = Roll(stage, "drop_monster_probability", "drop_monster_list");
			play.Rune = Roll(stage, "drop_rune_probability", "drop_rune_list");
			int stone = Roll(stage, "drop_upgrade_probability", "drop_upgrade_list");
			if (stone != 0)
			{
				play.Stones[stone] = 1;
			}
			account.Playing = play;
			return play;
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

		// The stage row's gold, guild stuff and EXP, and each wave's gold and stuff per monster, levelling up through UserGrowth.
		void GainStage(Account account, JObject stage)
		{
			account.Gold += (int)stage["gold"];
			account.GuildStuff += (int)stage["stuff"];
			foreach (JObject wave in Waves(stage))
			{
				account.Gold += (int)wave["gold"] * wave["monsters"].Count();
				account.GuildStuff += (int)wave["stuff"] * wave["monsters"].Count();
			}
			GainExp(account, (int)stage["exp"]);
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

		// The Rune row's least power.
		int RunePower(int index)
		{
			JObject row = _data.Row("Rune", "index", index);
			return row == null ? 0 : (int)row["min"];
		}

		// [serial, index, power] of the rune added, or empty.
		List<ulong> GrantRune(Account account, int index)
		{
			if (index == 0)
			{
				return new List<ulong>();
			}
			AddRune(account, index, RunePower(index));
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
