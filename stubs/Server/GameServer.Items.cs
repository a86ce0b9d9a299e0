// Stand-in for the game server's item handlers: awakening books (1302) and the medal shop (1610, 1611).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The client's Type_MedalExchange_Category.
		enum MedalCategory
		{
			Error, Card, UltimateBook, UpgradeStone,
		}

		int MaxUltimate(int cardClass)
		{
			JObject row = _data.Row("CardMaxUltimatePerClass", "class", cardClass);
			return row == null ? 0 : (int)row["max_ultimate"];
		}

		// 1302 {CardIndex}: a book for the card's class awakens it once more.
		object CardUltimate(Account account, JObject body)
		{
			OwnedCard card;
			if (!account.Cards.TryGetValue(body.Value<int>("CardIndex"), out card))
			{
				return new { Result = Result.NoCard };
			}
			int cardClass = (int)_data.Row("Card", "index", card.Index)["class"];
			if (card.UltimateCount >= MaxUltimate(cardClass))
			{
				return new { Result = Result.MaxUltimate };
			}
			JObject book = _data.Rows("UltimateBook").Cast<JObject>().FirstOrDefault(row => (int)row["target_class"] == cardClass && account.UltimateBooks.GetValueOrDefault((int)row["index"]) > 0);
			if (book == null)
			{
				return new { Result = Result.NotEnoughUltimateBook };
			}
			int index = (int)book["index"];
			account.UltimateBooks[index]--;
			card.UltimateCount++;
			return new { Result = Result.Succeed, CardIndex = card.Index, card.UltimateCount, UltimateBookIndex = index, UltimateBookCount = account.UltimateBooks[index] };
		}

		// The MedalExchangeCardList rows of type 2 are the timed event lists; the one whose dates hold now is on.
		JObject MedalEvent(DateTime now)
		{
			foreach (JObject row in _data.Rows("MedalExchangeCardList"))
			{
				DateTime start, end;
				if ((int)row["type"] == 2 && DateTime.TryParse((string)row["start_date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out start)
					&& DateTime.TryParse((string)row["end_date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out end) && start <= now && now < end)
				{
					return row;
				}
			}
			return null;
		}

		// 1610 -> the event list on now and the seconds it has left.
		object GetMedalExchangeCardIndexList(Account account, JObject body)
		{
			DateTime now = DateTime.UtcNow;
			JObject row = MedalEvent(now);
			if (row == null)
			{
				return new { Result = Result.Succeed, CardExchangeIndex = 0, RemainSeconds = 0, CardIndexList = new int[0] };
			}
			DateTime end = DateTime.Parse((string)row["end_date"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
			return new { Result = Result.Succeed, CardExchangeIndex = (int)row["index"], RemainSeconds = (int)(end - now).TotalSeconds, CardIndexList = row["card_list"] };
		}

		// 1611 {MedalExchangeIndex, Index, CardExchangeIndex}: the price row's category and class name what Index may be;
		// a card comes from the fixed list (1) or the event list on now.
		object MedalExchange(Account account, JObject body)
		{
			JObject price = _data.Row("MedalExchangePrice", "index", body.Value<int>("MedalExchangeIndex"));
			int index = body.Value<int>("Index");
			if (price == null)
			{
				return new { Result = Result.InputData };
			}
			MedalCategory category = (MedalCategory)(int)price["category"];
			int itemClass = (int)price["class"];
			JObject item = null;
			switch (category)
			{
			case MedalCategory.Card:
				int listIndex = body.Value<int>("CardExchangeIndex");
				JObject list = listIndex == 1 ? _data.Row("MedalExchangeCardList", "index", 1) : MedalEvent(DateTime.UtcNow);
				if (list != null && (int)list["index"] == listIndex && list["card_list"].Values<int>().Contains(index))
				{
					item = _data.Row("Card", "index", index);
				}
				break;
			case MedalCategory.UltimateBook:
				item = _data.Row("UltimateBook", "index", index);
				break;
			case MedalCategory.UpgradeStone:
				item = _data.Row("UpgradeStone", "index", index);
				break;
			}
			if (item == null || (int)item[category == MedalCategory.UltimateBook ? "target_class" : "class"] != itemClass)
			{
				return new { Result = Result.InputData };
			}
			OwnedCard card = category == MedalCategory.Card ? account.Cards.GetValueOrDefault(index) : null;
			if (card != null && card.UltimateCount >= MaxUltimate(itemClass))
			{
				return new { Result = Result.MaxUltimate };
			}
			if (account.Medal < (int)price["price"])
			{
				return new { Result = Result.NotEnoughMedal };
			}
			account.Medal -= (int)price["price"];
			switch (category)
			{
			case MedalCategory.Card:
				bool isNew = card == null;
				if (isNew)
				{
					AddCard(account, index);
				}
				else
				{
					card.UltimateCount++;
				}
				return new { Result = Result.Succeed, UserMedal = account.Medal, CardInfo = new[] { index, account.Cards[index].UltimateCount, isNew ? 1 : 0 } };
			case MedalCategory.UltimateBook:
				Add(account.UltimateBooks, index, 1);
				return new { Result = Result.Succeed, UserMedal = account.Medal, UltimateBookInfo = new[] { index, account.UltimateBooks[index] } };
			default:
				Add(account.UpgradeStones, index, 1);
				return new { Result = Result.Succeed, UserMedal = account.Medal, UpgradeStoneInfo = new[] { index, account.UpgradeStones[index] } };
			}
		}
	}
}
