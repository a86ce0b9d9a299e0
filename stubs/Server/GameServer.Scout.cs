// Stand-in for the game server's scout (1600): draws from the Scout rows of the price row's type, charges the price, adds the cards.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		const int MaxCarryCard = 100;
		const int DiamondScout = 3;

		// Seeded, so a run draws the same cards each time.
		readonly Random _draw = new Random(1600);

		// A card of one of the type's Scout rows, the row chosen by its probability.
		int DrawCard(List<JObject> rows)
		{
			int roll = _draw.Next(rows.Sum(row => (int)row["probability"]));
			foreach (JObject row in rows)
			{
				roll -= (int)row["probability"];
				if (roll < 0)
				{
					JArray cards = (JArray)row["card_list"];
					return (int)cards[_draw.Next(cards.Count)];
				}
			}
			return 0;
		}

		// 1600 {ScoutIndex}: the ScoutPricePerCount row's count of draws for its price in gems or gold, plus its medals.
		// A card drawn again is awakened once more, up to its class's maximum; one info per card drawn:
		// [index, awakening now, 1 if new].
		object Scout(Account account, JObject body)
		{
			JObject price = _data.Row("ScoutPricePerCount", "index", body.Value<int>("ScoutIndex"));
			List<JObject> rows = price == null ? new List<JObject>() : _data.Rows("Scout").Cast<JObject>().Where(row => (int)row["scout_type"] == (int)price["scout_type"]).ToList();
			if (rows.Count == 0)
			{
				return new { Result = Result.InputData };
			}
			int count = (int)price["count"];
			int cost = (int)price["price"];
			bool gems = (int)price["scout_type"] == DiamondScout;
			if (gems ? account.Diamond < cost : account.Gold < cost)
			{
				return new { Result = gems ? Result.NotEnoughDiamond : Result.NotEnoughGold };
			}
			if (account.Cards.Count + count > MaxCarryCard)
			{
				return new { Result = Result.MaxCarryCard };
			}
			if (gems)
			{
				account.Diamond -= cost;
			}
			else
			{
				account.Gold -= cost;
			}
			account.Medal += (int)price["medal"];

			List<int> drawn = new List<int>();
			List<int> added = new List<int>();
			for (int i = 0; i < count; i++)
			{
				int index = DrawCard(rows);
				OwnedCard card;
				if (!account.Cards.TryGetValue(index, out card))
				{
					AddCard(account, index);
					added.Add(index);
				}
				else if (card.UltimateCount < MaxUltimate((int)_data.Row("Card", "index", index)["class"]))
				{
					card.UltimateCount++;
				}
				drawn.Add(index);
			}
			List<int[]> info = drawn.Distinct().Select(index => new[] { index, account.Cards[index].UltimateCount, added.Contains(index) ? 1 : 0 }).ToList();
			return new { Result = Result.Succeed, ScoutCardInfoList = info, CardIndexList = drawn, UserGold = account.Gold, UserDiamond = account.Diamond, UserMedal = account.Medal };
		}
	}
}
