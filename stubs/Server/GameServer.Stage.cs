// Stand-in for the game server's stage packets: AP refill with gems; a stage's, a daily dungeon's and an event
// dungeon's start, clear, fail and continue; a stage's sweep; with the waves, drops and rewards worked out
// from Resources/Data/Stage, DailyEventStage, EventStage and StageWave.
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

		// 1700 {StageIndex, CardIndexList}: spends the stage's AP and gives its waves (StageWave rows) and the drops decided now;
		// the player's chat room and guild are asked for support.
		object StageStart(Account account, JObject body)
		{
			Dictionary<string, object> reply = Start(account, body, _data.Row("Stage", "index", body.Value<int>("StageIndex")), 1700);
			if (account.Playing != null && account.Playing.Start == 1700)
			{
				reply["DropMonster"] = account.Playing.Monster == 0 ? new List<int>() : new List<int> { account.Playing.Monster, DropMonsterSize };
				reply["DropRune"] = account.Playing.Rune == 0 ? new List<int>() : new List<int> { account.Playing.Rune, RunePower(account.Playing.Rune) };
				RequestSupport(account, body.Value<int>("StageIndex"));
			}
			return reply;
		}

		// 1800 {Difficulty, CardIndexList}: today's daily dungeon (the DailyEventStage row of the weekday and difficulty); it drops upgrade stones only.
		object DailyDungeonStart(Account account, JObject body)
		{
			JObject row = _data.Rows("DailyEventStage").Cast<JObject>().FirstOrDefault(r => (int)r["week"] == (int)DateTime.UtcNow.DayOfWeek
				&& (int)r["difficulty"] == body.Value<int>("Difficulty"));
			Dictionary<string, object> reply = Start(account, body, row, 1800);
			if (row != null && account.Playing != null)
			{
				reply["StageIndex"] = (int)row["index"];
			}
			return reply;
		}

		// 1904: the events running today (EventStage rows) and the difficulties the account has cleared in each.
		object GetEventDungeonList(Account account, JObject body)
		{
			string today = Time(DateTime.UtcNow).Substring(0, 10);
			List<int[]> events = _data.Rows("EventStage").Cast<JObject>()
				.Where(r => string.CompareOrdinal((string)r["start_date"], today) <= 0 && string.CompareOrdinal(today, (string)r["end_date"]) <= 0)
				.Select(r => (int)r["event_id"]).Distinct().Select(id => new[] { id, account.EventCleared.GetValueOrDefault(id) }).ToList();
			return new { Result = Result.Succeed, EventDungeonList = events };
		}

		// 1900 {StageIndex, Difficulty, CardIndexList}: an event stage, with the helper card rolled from its card list.
		object EventDungeonStart(Account account, JObject body)
		{
			JObject row = _data.Row("EventStage", "index", body.Value<int>("StageIndex"));
			Dictionary<string, object> reply = Start(account, body, row, 1900);
			if (row != null && account.Playing != null)
			{
				account.Playing.EventCard = Roll(row, "card_probability", "card_list");
				reply["DropMonster"] = account.Playing.Monster == 0 ? new List<int>() : new List<int> { account.Playing.Monster, DropMonsterSize };
				reply["DropRune"] = account.Playing.Rune == 0 ? new List<int>() : new List<int> { account.Playing.Rune, RunePower(account.Playing.Rune) };
				reply["EventCardIndex"] = account.Playing.EventCard;
			}
			return reply;
		}

		// The start of a stage or dungeon (row), named by its start packet: the party's cards owned, the AP spent, the drops rolled.
		Dictionary<string, object> Start(Account account, JObject body, JObject row, int start)
		{
			if (row == null)
			{
				return new Dictionary<string, object> { { "Result", Result.NoData } };
			}
			if (Ids<int>(body, "CardIndexList").Any(card => card != 0 && !account.Cards.ContainsKey(card)))
			{
				return new Dictionary<string, object> { { "Result", Result.NoCard } };
			}
			DateTime now = DateTime.UtcNow;
			if (!SpendBp(account, row, now))
			{
				return new Dictionary<string, object> { { "Result", Result.NotEnoughBp } };
			}
			StagePlay play = Play(account, row, start);
			List<JObject> waves = Waves(row);
			return new Dictionary<string, object>
			{
				{ "Result", Result.Succeed },
				{ "UserBp", account.Bp },
				{ "UserGp", account.Gp },
				{ "ChargeBp", ChargeBp(account, now) },
				{ "Boss", 0 },
				{ "StageGoldList", waves.Select(wave => (int)wave["gold"]).ToList() },
				{ "StageGuildStuffList", waves.Select(wave => (int)wave["stuff"]).ToList() },
				{ "StageMonsterList", waves.Select(wave => wave["monsters"]).ToList() },
				{ "StageFeverList", waves.Select(wave => (int)wave["time"]).ToList() },
				{ "DropUpgradeStoneList", play.Stones.Select(stone => new[] { stone.Key, stone.Value }).ToList() },
			};
		}

		// 1701/1801/1901: the started stage or dungeon is cleared: its rewards and drops granted, a stage's difficulty
		// marked cleared, an event's too, with its first-clear gold, medals and gems the first time.
		object StageClear(Account account, int start)
		{
			StagePlay play = account.Playing;
			if (play == null || play.Start != start)
			{
				return new { Result = Result.NoStartStage };
			}
			account.Playing = null;
			GainStage(account, play.Stage);
			if (start == 1700)
			{
				MarkCleared(account, play.Stage);
			}
			if (start == 1900)
			{
				int eventId = (int)play.Stage["event_id"], flag = 1 << (int)play.Stage["difficulty"];
				// As the client stages them: the first-clear rewards come with the event's first cleared difficulty.
				if (account.EventCleared.GetValueOrDefault(eventId) == 0)
				{
					account.Gold += (int)play.Stage["first_gold"];
					account.Medal += (int)play.Stage["first_medal"];
					account.Diamond += (int)play.Stage["first_diamond"];
				}
				account.EventCleared[eventId] = account.EventCleared.GetValueOrDefault(eventId) | flag;
			}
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

		// 1702/1802/1902: the started stage or dungeon is given up; its AP stays spent.
		object StageFail(Account account, int start)
		{
			if (account.Playing == null || account.Playing.Start != start)
			{
				return new { Result = Result.NoStartStage };
			}
			account.Playing = null;
			return new { Result = Result.Succeed };
		}

		// 1703/1803/1903: the started stage or dungeon goes on after a fail for the Consts' gems.
		object StageContinue(Account account, int start)
		{
			if (account.Playing == null || account.Playing.Start != start)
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
			if (!SpendBp(account, stage, now))
			{
				return new { Result = Result.NotEnoughBp };
			}
			StagePlay play = Play(account, stage, 1704);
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

		// False when the account has too little AP for the stage.
		bool SpendBp(Account account, JObject stage, DateTime now)
		{
			UpdateBp(account, now);
			if (account.Bp < (int)stage["use_bp"])
			{
				return false;
			}
			account.Bp -= (int)stage["use_bp"];
			return true;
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
		StagePlay Play(Account account, JObject stage, int start)
		{
			StagePlay play = new StagePlay { Start = start, Stage = stage };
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
			if (entries == null || stage[probability] == null || entries.Count == 0 || _random.Next(100) >= (int)stage[probability])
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
