// Stand-in for the game server's hero packets: leader, upgrade, evolution, sale, and the pet and runes a card wears.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// FormulaManager.GetCardMaxLevel: the class's maximum, five more for each ultimate.
		int MaxLevel(OwnedCard card)
		{
			return (int)_data.Row("CardMaxLevelPerClass", "class", (int)CardRow(card.Index)["class"])["max_level"] + card.UltimateCount * 5;
		}

		JObject CardRow(int index)
		{
			return _data.Row("Card", "index", index);
		}

		// A sold or evolved card leaves the parties, and its pet and runes are freed.
		void RemoveCard(Account account, int index)
		{
			account.Cards.Remove(index);
			foreach (List<int> party in account.PartyList)
			{
				for (int i = 0; i < party.Count; i++)
				{
					if (party[i] == index)
					{
						party[i] = 0;
					}
				}
			}
			foreach (OwnedMonster monster in account.Monsters.Values.Where(monster => monster.Card == index))
			{
				monster.Card = 0;
			}
			foreach (OwnedRune rune in account.Runes.Values.Where(rune => rune.Card == index))
			{
				rune.Card = 0;
			}
		}

		// The card's rune slots, FormulaManager.GetCardMaxRuneSlot of them, 0 where none is worn.
		List<ulong> RuneSlots(OwnedCard card)
		{
			JObject slots = _data.Row("CardMaxRuneSlot", "ultimate_count", card.UltimateCount);
			int count = slots == null ? 0 : (int)slots["class" + CardRow(card.Index)["class"]];
			while (card.Runes.Count < count)
			{
				card.Runes.Add(0);
			}
			return card.Runes;
		}

		// 1100 {CardIndex}: an owned card becomes the leader.
		object SetLeaderCard(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			if (!account.Cards.ContainsKey(index))
			{
				return new { Result = Result.NoCard };
			}
			account.LeaderCard = index;
			return new { Result = Result.Succeed };
		}

		// 1303 {CardIndex, TargetLevel}: each level from the next one to the target costs its CardUpgradeNeedGold row.
		object CardUpgrade(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			int target = body.Value<int>("TargetLevel");
			OwnedCard card;
			if (!account.Cards.TryGetValue(index, out card))
			{
				return new { Result = Result.NoCard };
			}
			if (target <= card.Level || target > MaxLevel(card))
			{
				return new { Result = Result.TargetLevel };
			}
			int cost = 0;
			for (int level = card.Level + 1; level <= target; level++)
			{
				cost += (int)_data.Row("CardUpgradeNeedGold", "lv", level)["need_gold"];
			}
			if (account.Gold < cost)
			{
				return new { Result = Result.NotEnoughGold };
			}
			account.Gold -= cost;
			card.Level = target;
			return new { Result = Result.Succeed, CardIndex = index, TargetLevel = target, CostGold = cost, UserGold = account.Gold };
		}

		// 1300 {CardIndex}: a card at its maximum level and the Card row's two stones make the evolved card,
		// or awaken it once more when it is already owned.
		object CardEvolution(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			OwnedCard card;
			if (!account.Cards.TryGetValue(index, out card))
			{
				return new { Result = Result.NoCard };
			}
			JObject row = CardRow(index);
			int evolved = (int)row["evolve_index"];
			if (evolved == 0)
			{
				return new { Result = Result.InputData };
			}
			if (card.Level < MaxLevel(card))
			{
				return new { Result = Result.NotEnoughCardLevel };
			}
			int stone1 = (int)row["evolve_stone01"], stone2 = (int)row["evolve_stone02"];
			if (account.UpgradeStones.GetValueOrDefault(stone1) < (int)row["evolve_stone01_need"] || account.UpgradeStones.GetValueOrDefault(stone2) < (int)row["evolve_stone02_need"])
			{
				return new { Result = Result.NotEnoughUpgradeStone };
			}
			OwnedCard owned;
			if (account.Cards.TryGetValue(evolved, out owned) && owned.UltimateCount >= (int)_data.Row("CardMaxUltimatePerClass", "class", (int)CardRow(evolved)["class"])["max_ultimate"])
			{
				return new { Result = Result.MaxUltimate };
			}
			account.UpgradeStones[stone1] -= (int)row["evolve_stone01_need"];
			account.UpgradeStones[stone2] -= (int)row["evolve_stone02_need"];
			RemoveCard(account, index);
			if (owned != null)
			{
				owned.UltimateCount++;
			}
			else
			{
				AddCard(account, evolved);
			}
			return new
			{
				Result = Result.Succeed,
				PreIndex = index,
				EvolutionIndex = evolved,
				UltimateCount = account.Cards[evolved].UltimateCount,
				Material1 = stone1,
				Material2 = stone2,
				Material1_Count = account.UpgradeStones[stone1],
				Material2_Count = account.UpgradeStones[stone2],
				UserMedal = account.Medal,
			};
		}

		// 1301 {CardIndexList}: FormulaManager.GetCardPrice for each owned card that is not the leader; five cards stay.
		object CardSell(Account account, JObject body)
		{
			List<int> indexes = Ids<int>(body, "CardIndexList").Distinct().ToList();
			if (indexes.Count == 0 || indexes.Any(index => !account.Cards.ContainsKey(index)))
			{
				return new { Result = Result.NoCard };
			}
			if (indexes.Contains(account.LeaderCard))
			{
				return new { Result = Result.LeaderCard };
			}
			if (account.Cards.Count - indexes.Count < 5)
			{
				return new { Result = Result.InputData };
			}
			int earned = 0;
			foreach (int index in indexes)
			{
				OwnedCard card = account.Cards[index];
				int price = (int)_data.Row("CardPricePerClass", "class", (int)CardRow(index)["class"])["price"];
				earned += price + (int)((int)_data.Row("CardUpgradeNeedGold", "lv", card.Level)["acc_need_gold"] * 0.1f) + (int)(price * 0.75f) * card.UltimateCount;
				RemoveCard(account, index);
			}
			account.Gold += earned;
			return new { Result = Result.Succeed, UserGold = account.Gold, EarnedGold = earned };
		}

		// 1400 {CardIndex, MonsterId}: the card wears the pet (0 takes its pet off); the pet leaves the card
		// that wore it, and the card's previous pet is freed.
		object MonsterEquip(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			ulong serial = body.Value<ulong>("MonsterId");
			OwnedCard card;
			OwnedMonster monster = null;
			if (!account.Cards.TryGetValue(index, out card))
			{
				return new { Result = Result.NoCard };
			}
			if (serial != 0 && !account.Monsters.TryGetValue(serial, out monster))
			{
				return new { Result = Result.NoMonster };
			}
			OwnedMonster previous;
			if (account.Monsters.TryGetValue(card.Pet, out previous))
			{
				previous.Card = 0;
			}
			if (monster != null)
			{
				OwnedCard wearer;
				if (account.Cards.TryGetValue(monster.Card, out wearer))
				{
					wearer.Pet = 0;
				}
				monster.Card = index;
			}
			card.Pet = serial;
			return new { Result = Result.Succeed, CardIndex = index, MonsterId = serial };
		}

		// 1500 {CardIndex, RuneIdList}: rune serial per slot, 0 for an empty one; a rune moves off the card that wore it.
		object RuneEquip(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			List<ulong> serials = Ids<ulong>(body, "RuneIdList");
			OwnedCard card;
			if (!account.Cards.TryGetValue(index, out card))
			{
				return new { Result = Result.NoCard };
			}
			List<ulong> slots = RuneSlots(card);
			if (serials.Count > slots.Count)
			{
				return new { Result = Result.InputData };
			}
			if (serials.Any(serial => serial != 0 && !account.Runes.ContainsKey(serial)))
			{
				return new { Result = Result.NoRune };
			}
			for (int i = 0; i < serials.Count; i++)
			{
				OwnedRune old;
				if (account.Runes.TryGetValue(slots[i], out old))
				{
					old.Card = 0;
				}
				slots[i] = 0;
			}
			for (int i = 0; i < serials.Count; i++)
			{
				OwnedRune rune;
				if (!account.Runes.TryGetValue(serials[i], out rune))
				{
					continue;
				}
				OwnedCard wearer;
				if (account.Cards.TryGetValue(rune.Card, out wearer) && wearer.Runes.Contains(rune.Serial))
				{
					wearer.Runes[wearer.Runes.IndexOf(rune.Serial)] = 0;
				}
				rune.Card = index;
				slots[i] = rune.Serial;
			}
			return new { Result = Result.Succeed, CardIndex = index, RuneIdList = serials };
		}
	}
}
