// Stand-in for the game server's present box and mystery spring: gifts kept per account, received one at a time; the spring's daily reward.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer
	{
		// The client's caps on cards, pets and runes (PresentWindowScene).
		const int MaxCarry = 100;
		// The client's Type_GiftType.Attend.
		const int AttendGift = 5;
		// SpringNewMarkScript.fullRegenTime: the spring fills again a day after it is emptied.
		public const int SpringChargeSeconds = 86400;

		int _nextGiftId = 1;

		public Gift AddGift(Account account, int giftType, int itemType, int code, int value, int count)
		{
			Gift gift = new Gift { GiftId = _nextGiftId++, GiftType = giftType, ItemType = itemType, ItemCode = code, ItemValue = value, ItemCount = count, Created = DateTime.UtcNow };
			account.Gifts.Add(gift);
			return gift;
		}

		// 2002 {LastGiftId} -> a page of the gift ids after the last one, with their item types.
		object GetGiftIdList(Account account, JObject body)
		{
			int last = body.Value<int>("LastGiftId");
			List<Gift> page = account.Gifts.Where(gift => gift.GiftId > last).OrderBy(gift => gift.GiftId).Take(CountPerPage).ToList();
			return new { Result = Result.Succeed, GiftIdList = page.Select(gift => gift.GiftId).ToList(), ItemTypeList = page.Select(gift => gift.ItemType).ToList(), CountPerPage };
		}

		// 2004 {GiftIdList} -> [id, gift type, item code, item value, count, created (unix seconds)].
		object GetGiftInfoList(Account account, JObject body)
		{
			List<int> ids = Ids<int>(body, "GiftIdList");
			return new
			{
				Result = Result.Succeed,
				GiftInfoList = account.Gifts.Where(gift => ids.Contains(gift.GiftId))
					.Select(gift => new[] { gift.GiftId, gift.GiftType, gift.ItemCode, gift.ItemValue, gift.ItemCount, (int)new DateTimeOffset(gift.Created).ToUnixTimeSeconds() }).ToList(),
			};
		}

		// 2005 {GiftId} -> the new totals of what changed, the card, the new monsters and runes, the stone total, the books received.
		object ReceiveGift(Account account, JObject body)
		{
			int id = body.Value<int>("GiftId");
			Gift gift = account.Gifts.FirstOrDefault(g => g.GiftId == id);
			if (gift == null)
			{
				return new { Result = Result.NoData };
			}
			ItemType type = (ItemType)gift.ItemType;
			OwnedCard card;
			account.Cards.TryGetValue(gift.ItemCode, out card);
			if (type == ItemType.Card && card != null)
			{
				JObject row = _data.Row("Card", "index", card.Index);
				JObject max = row == null ? null : _data.Row("CardMaxUltimatePerClass", "class", (int)row["class"]);
				if (max == null || card.UltimateCount >= (int)max["max_ultimate"])
				{
					return new { Result = Result.MaxUltimate };
				}
			}
			else if (type == ItemType.Card && account.Cards.Count >= MaxCarry)
			{
				return new { Result = Result.MaxCarryCard };
			}
			else if (type == ItemType.Monster && account.Monsters.Count + gift.ItemCount > MaxCarry)
			{
				return new { Result = Result.MaxCarryMonster };
			}
			else if (type == ItemType.Rune && account.Runes.Count + gift.ItemCount > MaxCarry)
			{
				return new { Result = Result.MaxCarryRune };
			}

			account.Gifts.Remove(gift);
			ulong firstSerial = _nextSerial;
			if (card != null && type == ItemType.Card)
			{
				card.UltimateCount++;
			}
			else
			{
				Grant(account, type, gift.ItemCode, gift.ItemValue, gift.ItemCount);
			}
			account.Cards.TryGetValue(gift.ItemCode, out card);
			int stones;
			account.UpgradeStones.TryGetValue(gift.ItemCode, out stones);
			return new
			{
				Result = Result.Succeed,
				UserGold = type == ItemType.Gold ? account.Gold : 0,
				UserDiamond = type == ItemType.Diamond ? account.Diamond : 0,
				UserMedal = type == ItemType.Medal ? account.Medal : 0,
				UserGuildStuff = type == ItemType.GuildStuff ? account.GuildStuff : 0,
				Card = type == ItemType.Card ? new { card.Index, card.Level, card.UltimateCount } : null,
				MonsterList = type == ItemType.Monster ? account.Monsters.Values.Where(m => m.Serial >= firstSerial).Select(m => new { MonsterId = m.Serial, m.Index, m.Size }).ToList() : null,
				RuneList = type == ItemType.Rune ? account.Runes.Values.Where(r => r.Serial >= firstSerial).Select(r => new { RuneId = r.Serial, r.Index, r.Power }).ToList() : null,
				UpgradeStone = type == ItemType.UpgradeStone ? new { Index = gift.ItemCode, Count = stones } : null,
				UltimateBook = type == ItemType.UltimateBook ? new { Index = gift.ItemCode, Count = gift.ItemCount } : null,
			};
		}

		// 1641 -> the spring's reward once it is full: GP filled up, 100 gold a level, 10 guild material, 1 medal; then it fills again.
		object GetSpringReward(Account account, JObject body)
		{
			DateTime now = DateTime.UtcNow;
			if (account.SpringReadyAt > now)
			{
				return new { Result = Result.NotEnoughTime };
			}
			account.Gp = Math.Max(account.Gp, MaxGp(account));
			account.Gold += 100 * account.Level;
			account.GuildStuff += 10;
			account.Medal += 1;
			account.SpringReadyAt = now.AddSeconds(SpringChargeSeconds);
			return new { Result = Result.Succeed, UserGp = account.Gp, UserGold = account.Gold, UserGuildStuff = account.GuildStuff, UserMedal = account.Medal, SpringRemainSeconds = SpringChargeSeconds };
		}
	}
}
