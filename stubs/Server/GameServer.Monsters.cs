// Stand-in for the game server's monster and rune handlers: upgrade with stones (1403, 1503) and sell for gold (1401, 1501).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		const int GiantSize = 4;
		const int ExoticRune = 4;

		// The row of a table of ranges (MonsterUpgrade sizes, RuneUpgrade powers) that holds the value.
		JObject RangeRow(string type, string min, string max, int value)
		{
			foreach (JObject row in _data.Rows(type))
			{
				if ((int)row[min] <= value && value <= (int)row[max])
				{
					return row;
				}
			}
			return null;
		}

		// The UpgradeStone of this attribute and class.
		int StoneIndex(string attribute, int stoneClass)
		{
			foreach (JObject row in _data.Rows("UpgradeStone"))
			{
				if ((string)row["attribute"] == attribute && (int)row["class"] == stoneClass)
				{
					return (int)row["index"];
				}
			}
			return 0;
		}

		// Spends count stones of the row's class and attribute to raise value by the row's increase per stone,
		// at most one step past the row's maximum; 0 when it may, or the error.
		int Upgrade(Account account, JObject row, string attribute, string max, int value, int count, out int stone, out int raised)
		{
			stone = StoneIndex(attribute, (int)row["upgrade_stone_class"]);
			int increase = (int)row["increase"];
			raised = value + increase * count;
			int have;
			account.UpgradeStones.TryGetValue(stone, out have);
			if (count < 1 || raised > (int)row[max] + increase)
			{
				return Result.InputData;
			}
			if (stone == 0 || have < count)
			{
				return Result.NotEnoughUpgradeStone;
			}
			account.UpgradeStones[stone] = have - count;
			return Result.Succeed;
		}

		// 1403 {MonsterId, UpgradeStoneCount} -> the monster's new size and the stones left.
		object MonsterUpgrade(Account account, JObject body)
		{
			OwnedMonster monster;
			if (!account.Monsters.TryGetValue(body.Value<ulong>("MonsterId"), out monster))
			{
				return new { Result = Result.NoMonster };
			}
			JObject row = RangeRow("MonsterUpgrade", "min_size", "max_size", monster.Size);
			if (row == null || (int)row["index"] >= GiantSize)
			{
				return new { Result = Result.MaxUpgrade };
			}
			int stone, size;
			int result = Upgrade(account, row, (string)_data.Row("Pet", "index", monster.Index)["attribute"], "max_size", monster.Size, body.Value<int>("UpgradeStoneCount"), out stone, out size);
			if (result != Result.Succeed)
			{
				return new { Result = result };
			}
			monster.Size = size;
			return new { Result = Result.Succeed, MonsterId = monster.Serial, MonsterSize = size, UpgradeStoneIndex = stone, UpgradeStoneCount = account.UpgradeStones[stone] };
		}

		// 1503 {RuneId, UpgradeStoneCount} -> the rune's new power and the stones left.
		object RuneUpgrade(Account account, JObject body)
		{
			OwnedRune rune;
			if (!account.Runes.TryGetValue(body.Value<ulong>("RuneId"), out rune))
			{
				return new { Result = Result.NoRune };
			}
			JObject row = RangeRow("RuneUpgrade", "min_power", "max_power", rune.Power);
			if (row == null || (int)row["index"] >= ExoticRune)
			{
				return new { Result = Result.MaxUpgrade };
			}
			int stone, power;
			int result = Upgrade(account, row, (string)_data.Row("Rune", "index", rune.Index)["attribute"], "max_power", rune.Power, body.Value<int>("UpgradeStoneCount"), out stone, out power);
			if (result != Result.Succeed)
			{
				return new { Result = result };
			}
			rune.Power = power;
			JObject raised = RangeRow("RuneUpgrade", "min_power", "max_power", power);
			return new { Result = Result.Succeed, RuneId = rune.Serial, RunePowerLevel = raised == null ? 0 : (int)raised["index"], RunePower = power, UpgradeStoneIndex = stone, UpgradeStoneCount = account.UpgradeStones[stone] };
		}

		// 1401 {MonsterIdList}: unequipped monsters sell for their class price times size / 1000.
		object MonsterSell(Account account, JObject body)
		{
			List<ulong> ids = Ids<ulong>(body, "MonsterIdList");
			int earned = 0;
			foreach (ulong id in ids)
			{
				OwnedMonster monster;
				if (!account.Monsters.TryGetValue(id, out monster))
				{
					return new { Result = Result.NoMonster };
				}
				if (monster.Card != 0)
				{
					return new { Result = Result.AlreadyEquiped };
				}
				JObject price = _data.Row("MonsterPricePerClass", "class", (int)_data.Row("Pet", "index", monster.Index)["class"]);
				earned += price == null ? 0 : (int)((int)price["price"] * monster.Size / 1000f);
			}
			foreach (ulong id in ids)
			{
				account.Monsters.Remove(id);
			}
			account.Gold += earned;
			return new { Result = Result.Succeed, UserGold = account.Gold, EarnedGold = earned };
		}

		// 1501 {RuneIdList}: unequipped runes sell for their class price plus 5 per 1000 power.
		object RuneSell(Account account, JObject body)
		{
			List<ulong> ids = Ids<ulong>(body, "RuneIdList");
			int earned = 0;
			foreach (ulong id in ids)
			{
				OwnedRune rune;
				if (!account.Runes.TryGetValue(id, out rune))
				{
					return new { Result = Result.NoRune };
				}
				if (rune.Card != 0)
				{
					return new { Result = Result.AlreadyEquiped };
				}
				JObject row = RangeRow("RuneUpgrade", "min_power", "max_power", rune.Power);
				JObject price = _data.Row("RunePricePerClass", "class", row == null ? 1 : (int)row["index"]);
				earned += price == null ? 0 : (int)price["price"] + (int)(rune.Power / 1000f * 5f);
			}
			foreach (ulong id in ids)
			{
				account.Runes.Remove(id);
			}
			account.Gold += earned;
			return new { Result = Result.Succeed, UserGold = account.Gold, EarnedGold = earned };
		}
	}
}
