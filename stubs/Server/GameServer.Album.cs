// Stand-in for the game server's albums: the card book (1220, 1221), storing and restoring a card (1304, 1305) and the pet book (1240).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// Storing or restoring a card costs this much gold per class of the card.
		public const int AlbumGoldPerClass = 100;
		const int MaxStoredUltimate = 10;

		// 1220 {LastCardBookIndex} -> a page of the card indexes found so far, after the last one.
		object GetCardBookIndexList(Account account, JObject body)
		{
			int last = body.Value<int>("LastCardBookIndex");
			return new { Result = Result.Succeed, CardBookIndexList = account.CardBook.Keys.Where(index => index > last).Take(CountPerPage).ToList(), CountPerPage };
		}

		// 1221 {CardBookIndexList} -> [index, stored level, stored ultimate count]; a stored level of 0 is found but not stored.
		object GetCardBookInfoList(Account account, JObject body)
		{
			List<int[]> list = new List<int[]>();
			foreach (int index in Ids<int>(body, "CardBookIndexList"))
			{
				int[] stored;
				if (account.CardBook.TryGetValue(index, out stored))
				{
					list.Add(new[] { index, stored[0], stored[1] });
				}
			}
			return new { Result = Result.Succeed, CardBookInfoList = list };
		}

		// 1304 {CardIndex}: the held card goes into the album (its party places emptied, pet and runes taken off); a card
		// already stored keeps the higher level and adds the awakenings plus one, within the class's limits.
		object StoreCard(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			OwnedCard card;
			if (!account.Cards.TryGetValue(index, out card))
			{
				return new { Result = Result.NoCard };
			}
			if (account.LeaderCard == index)
			{
				return new { Result = Result.LeaderCard };
			}
			int gold = AlbumGold(index);
			if (account.Gold < gold)
			{
				return new { Result = Result.NotEnoughGold };
			}
			account.Gold -= gold;
			RemoveCard(account, index);
			// As the client shows it: at most 10 awakenings, then the class's own limits.
			int[] stored = account.CardBook[index];
			int cardClass = (int)_data.Row("Card", "index", index)["class"];
			int ultimate = stored[0] > 0 ? stored[1] + card.UltimateCount + 1 : card.UltimateCount;
			stored[1] = Math.Min(Math.Min(MaxStoredUltimate, ultimate), MaxUltimate(cardClass));
			stored[0] = Math.Min(Math.Max(stored[0], card.Level), (int)_data.Row("CardMaxLevelPerClass", "class", cardClass)["max_level"]);
			return new { Result = Result.Succeed, UserGold = account.Gold };
		}

		// 1305 {CardIndex}: the stored card is held again with its stored level and awakenings (a card still held keeps its
		// own); the album keeps it as found.
		object RestoreCard(Account account, JObject body)
		{
			int index = body.Value<int>("CardIndex");
			int[] stored;
			if (!account.CardBook.TryGetValue(index, out stored) || stored[0] == 0)
			{
				return new { Result = Result.NoSavedCard };
			}
			OwnedCard card;
			bool held = account.Cards.TryGetValue(index, out card);
			if (!held && account.Cards.Count >= MaxCarryCard)
			{
				return new { Result = Result.MaxCarryCard };
			}
			int gold = AlbumGold(index);
			if (account.Gold < gold)
			{
				return new { Result = Result.NotEnoughGold };
			}
			account.Gold -= gold;
			if (!held)
			{
				card = new OwnedCard { Index = index, Level = stored[0], UltimateCount = stored[1] };
				account.Cards[index] = card;
			}
			stored[0] = 0;
			stored[1] = 0;
			return new { Result = Result.Succeed, CardIndex = index, CardLevel = card.Level, card.UltimateCount, UserGold = account.Gold };
		}

		// 1240 {LastMonsterBookIndex} -> a page of the pet indexes found so far, after the last one.
		object GetMonsterBookList(Account account, JObject body)
		{
			int last = body.Value<int>("LastMonsterBookIndex");
			return new { Result = Result.Succeed, MonsterBookList = account.MonsterBook.Where(index => index > last).Take(CountPerPage).ToList(), CountPerPage };
		}

		int AlbumGold(int index)
		{
			JObject row = _data.Row("Card", "index", index);
			return AlbumGoldPerClass * (row == null ? 1 : (int)row["class"]);
		}
	}
}
