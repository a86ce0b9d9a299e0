// Stand-in for the game server: accounts in memory, one handler per packet id, replies computed from the request, the account and Resources/Data/.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public partial class GameServer : PacketServer
	{
		// The client's Type_ItemType.
		enum ItemType
		{
			None, Gold, Diamond, Medal, Card, Monster, Rune, UpgradeStone, UltimateBook, GuildStuff,
		}

		// Server constants sent in the login reply (UserManager.ConstType order).
		public const int BpChargeSeconds = 300;
		public const int BpChargeGemValue = 10;
		public const int StageContinueGemValue = 5;
		const int CountPerPage = 20;

		readonly GameData _data;
		int _nextUserId = 1;
		ulong _nextSerial = 1;

		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
		public readonly Dictionary<uint, Guild> Guilds = new Dictionary<uint, Guild>();

		public GameServer(GameData data, object sync) : base("game", sync)
		{
			_data = data;
			handlers[1000] = Login;
			On(1100, SetLeaderCard);
			On(1210, GetCardIndexList);
			On(1211, GetCardInfoList);
			On(1230, GetMonsterIdList);
			On(1231, GetMonsterInfoList);
			On(1250, GetRuneIdList);
			On(1251, GetRuneInfoList);
			On(1260, GetUpgradeStoneList);
			On(1270, GetUltimateBookList);
			On(1280, GetWorldClearedLocalIndexList);
			On(1281, GetWorldClearedLocalInfoList);
			On(1622, ReceiveMonthlyCard);
			On(1630, BpCharge);
			On(1300, CardEvolution);
			On(1301, CardSell);
			On(1303, CardUpgrade);
			On(1400, MonsterEquip);
			On(1500, RuneEquip);
			On(1640, GetSpringRemainSeconds);
			On(1641, GetSpringReward);
			On(1650, GetGoogleReviewReward);
			On(1700, StageStart);
			On(1701, (account, body) => StageClear(account, 1700));
			On(1702, (account, body) => StageFail(account, 1700));
			On(1703, (account, body) => StageContinue(account, 1700));
			On(1704, StageSweep);
			On(1800, DailyDungeonStart);
			On(1801, (account, body) => StageClear(account, 1800));
			On(1802, (account, body) => StageFail(account, 1800));
			On(1803, (account, body) => StageContinue(account, 1800));
			On(1900, EventDungeonStart);
			On(1901, (account, body) => StageClear(account, 1900));
			On(1902, (account, body) => StageFail(account, 1900));
			On(1903, (account, body) => StageContinue(account, 1900));
			On(1904, GetEventDungeonList);
			On(2001, GetGiftCount);
			On(2002, GetGiftIdList);
			On(2004, GetGiftInfoList);
			On(2005, ReceiveGift);
			On(2103, GetBlockUserList);
			On(2201, GetGuildInfo);
			On(1220, GetCardBookIndexList);
			On(1221, GetCardBookInfoList);
			On(1240, GetMonsterBookList);
			On(1304, StoreCard);
			On(1305, RestoreCard);
			On(3000, GetGuildLogIdList);
			On(3001, GetGuildLogInfo);
			On(3400, ResponseBattleSupport);
			On(1101, SetUserComment);
			On(2100, UserSearch);
			On(2101, GetPersonalInfo);
			On(2102, GetFavoriteUserList);
			On(2104, GetUserMessageList);
			On(2105, GetUserMessageInfo);
			On(2106, SetFavoriteUser);
			On(2107, SetBlockUser);
			On(2108, SendUserMessage);
			On(1401, MonsterSell);
			On(1403, MonsterUpgrade);
			On(1501, RuneSell);
			On(1503, RuneUpgrade);
			On(1302, CardUltimate);
			On(1610, GetMedalExchangeCardIndexList);
			On(1611, MedalExchange);
			On(1600, Scout);
			On(2200, GuildCreate);
			On(2202, GetGuildMemberList);
			On(2203, GetGuildMonsterList);
			On(2204, SetGuildManager);
			On(2205, GuildMasterDelegate);
			On(2206, GuildManagerDelegate);
			On(2207, SetGuildPolicy);
			On(2208, SetGuildComment);
			On(2209, SetGuildMemo);
			On(2210, SetGuildBattleWeek);
			On(2211, GuildMemberBanish);
			On(2212, GuildLeave);
			On(2213, GuildDisband);
			On(2214, GuildFacilityUpgrade);
			On(2215, SetGuildShareMonsterList);
			On(2216, SetGuildDefenceMonsterList);
			On(2217, GetRecommendGuildList);
			On(2218, SearchGuildList);
			On(2219, GetGuildJoinList);
			On(2220, GuildJoinRequest);
			On(2221, GuildJoinReply);
			On(2300, GuildAttackStart);
			On(2301, GuildAttackSuccess);
			On(2302, GuildAttackFail);
			On(2304, GuildPrayer);
			On(2305, GuildCheer);
			On(2306, GetGuildBattleInfoList);
		}

		// A handler for a packet that needs a logged-in connection.
		void On(int id, Func<Account, JObject, object> handler)
		{
			handlers[id] = (session, body) => session.Account == null ? new { Result = Result.AuthCheck } : handler(session.Account, body);
		}

		public Account AccountById(int userId)
		{
			return Accounts.Values.FirstOrDefault(a => a.UserId == userId);
		}

		public Account CreateAccount(string uuid, string name)
		{
			DateTime now = DateTime.UtcNow;
			JObject init = (JObject)_data.Rows("PlayerInitData")[0];
			Account account = new Account
			{
				UserId = _nextUserId++,
				UUID = uuid,
				Name = name,
				Level = (int)init["level"],
				Gold = (long)init["gold"],
				Diamond = (int)init["diamond"],
				Medal = (int)init["medal"],
				LeaderCard = (int)init["leader_card"],
				BpTime = now,
				SpringReadyAt = now,
				LastLogin = now,
			};
			account.Exp = (int)Growth(account.Level)["min_exp"];
			account.Bp = MaxBp(account);
			account.Gp = MaxGp(account);
			foreach (int card in init["card_list"])
			{
				AddCard(account, card);
			}
			account.PartyList = init["card_group_list"].ToObject<List<List<int>>>();
			foreach (JArray monster in init["monster_list"])
			{
				AddMonster(account, (int)monster[0], (int)monster[1]);
			}
			foreach (JArray rune in init["rune_list"])
			{
				AddRune(account, (int)rune[0], (int)rune[1]);
			}
			foreach (JArray gift in init["gift_list"])
			{
				AddGift(account, (int)gift[0], (int)gift[1], (int)gift[2], (int)gift[3], (int)gift[4]);
			}
			Accounts[uuid] = account;
			return account;
		}

		void AddCard(Account account, int index)
		{
			if (!account.Cards.ContainsKey(index))
			{
				account.Cards[index] = new OwnedCard { Index = index };
			}
			if (!account.CardBook.ContainsKey(index))
			{
				account.CardBook[index] = new int[2];
			}
		}

		void AddMonster(Account account, int index, int size)
		{
			ulong serial = _nextSerial++;
			account.Monsters[serial] = new OwnedMonster { Serial = serial, Index = index, Size = size };
			account.MonsterBook.Add(index);
		}

		void AddRune(Account account, int index, int power)
		{
			ulong serial = _nextSerial++;
			account.Runes[serial] = new OwnedRune { Serial = serial, Index = index, Power = power };
		}

		void Grant(Account account, ItemType type, int code, int value, int count)
		{
			switch (type)
			{
			case ItemType.Gold: account.Gold += count; break;
			case ItemType.Diamond: account.Diamond += count; break;
			case ItemType.Medal: account.Medal += count; break;
			case ItemType.GuildStuff: account.GuildStuff += count; break;
			case ItemType.Card: AddCard(account, code); break;
			case ItemType.Monster:
				for (int i = 0; i < count; i++)
				{
					AddMonster(account, code, value);
				}
				break;
			case ItemType.Rune:
				for (int i = 0; i < count; i++)
				{
					AddRune(account, code, value);
				}
				break;
			case ItemType.UpgradeStone: Add(account.UpgradeStones, code, count); break;
			case ItemType.UltimateBook: Add(account.UltimateBooks, code, count); break;
			}
		}

		static void Add(SortedDictionary<int, int> counts, int index, int count)
		{
			int have;
			counts.TryGetValue(index, out have);
			counts[index] = have + count;
		}

		JObject Growth(int level)
		{
			return _data.Row("UserGrowth", "lv", level);
		}

		int MaxBp(Account account)
		{
			return (int)Growth(account.Level)["max_bp"];
		}

		int MaxGp(Account account)
		{
			return (int)Growth(account.Level)["max_gp"];
		}

		// AP comes back one point every BpChargeSeconds up to the level's maximum.
		void UpdateBp(Account account, DateTime now)
		{
			int max = MaxBp(account);
			if (account.Bp < max)
			{
				int gained = (int)((now - account.BpTime).TotalSeconds / BpChargeSeconds);
				account.Bp = Math.Min(max, account.Bp + gained);
				account.BpTime = account.BpTime.AddSeconds(gained * BpChargeSeconds);
			}
			if (account.Bp >= max)
			{
				account.BpTime = now;
			}
		}

		// Seconds until AP is full.
		int ChargeBp(Account account, DateTime now)
		{
			int missing = MaxBp(account) - account.Bp;
			return missing <= 0 ? 0 : missing * BpChargeSeconds - (int)(now - account.BpTime).TotalSeconds;
		}

		// The first login of a day counts one more attendance day this month and sends that day's AttendReward row to the present box.
		int Attend(Account account, DateTime now)
		{
			DateTime today = now.Date;
			if (account.LastAttend == today)
			{
				return 0;
			}
			if (account.LastAttend.Year != today.Year || account.LastAttend.Month != today.Month)
			{
				account.AttendCount = 0;
			}
			account.AttendCount++;
			account.LastAttend = today;
			foreach (JObject row in _data.Rows("AttendReward"))
			{
				if ((int)row["month"] == today.Month && (int)row["days"] == account.AttendCount)
				{
					AddGift(account, AttendGift, (int)row["item_type"], (int)row["item_code"], (int)row["item_value"], (int)row["item_count"]);
				}
			}
			return account.AttendCount;
		}

		// FormulaManager.GetCardGroupBonusMp: the party's card bonus MP, raised by the largest same-origin group, plus the base value and the guild altar.
		int PartyBonusMp(Account account, List<int> party, Guild guild)
		{
			int bonus = 0;
			Dictionary<string, int> origins = new Dictionary<string, int>();
			foreach (int index in party)
			{
				OwnedCard card;
				JObject row = _data.Row("Card", "index", index);
				if (!account.Cards.TryGetValue(index, out card) || row == null)
				{
					continue;
				}
				JObject mp = _data.Row("CardBonusMp", "class", (int)row["class"]);
				if (mp != null && ((JArray)mp["bonus_mp_per_ultimate"]).Count > card.UltimateCount)
				{
					bonus += (int)mp["bonus_mp_per_ultimate"][card.UltimateCount];
				}
				string origin = (string)row["origin"];
				origins[origin] = origins.ContainsKey(origin) ? origins[origin] + 1 : 1;
			}
			JObject originBonus = _data.Row("OriginBonusMp", "count", origins.Count == 0 ? 0 : origins.Values.Max());
			if (originBonus != null)
			{
				bonus = (int)(bonus * (1f + (int)originBonus["bonus"] / 100f));
			}
			JArray baseValue = _data.Rows("CardBonusMpBaseValue");
			if (baseValue.Count > 0)
			{
				bonus += (int)baseValue[0]["base_value"];
			}
			JObject altar = guild == null ? null : _data.Row("GuildAltarEffectPerLevel", "Lv", FacilityLevel(guild, Facility.Altar));
			if (altar != null)
			{
				bonus += (int)altar["MpBonus"];
			}
			return bonus;
		}

		Guild GuildOf(Account account)
		{
			Guild guild;
			return Guilds.TryGetValue(account.GuildId, out guild) ? guild : null;
		}

		static string Time(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm:ss");
		}

		// The client's UserData members.
		object UserInfo(Account account, DateTime now)
		{
			Guild guild = GuildOf(account);
			return new
			{
				account.Name,
				account.Level,
				Hp = (int)_data.Rows("PlayerInitData")[0]["user_hp"],
				account.Exp,
				account.Gold,
				account.Diamond,
				account.Medal,
				account.GuildStuff,
				account.Bp,
				MaxBp = MaxBp(account),
				ChargeBp = ChargeBp(account, now),
				account.Gp,
				MaxGp = MaxGp(account),
				account.LeaderCard,
				account.PartyList,
				CardGroupBonusMpList = account.PartyList.Select(party => PartyBonusMp(account, party, guild)).ToList(),
				GuildId = guild == null ? 0u : guild.GuildId,
				GuildName = guild == null ? string.Empty : guild.Name,
				GuildAltarLevel = FacilityLevel(guild, Facility.Altar),
				GuildCanteenLevel = FacilityLevel(guild, Facility.Canteen),
				GuildClinicLevel = FacilityLevel(guild, Facility.Clinic),
				GuildGymLevel = FacilityLevel(guild, Facility.Gym),
				account.BuyCount,
				LastMc = Time(account.LastMc),
				ExpireMc = Time(account.ExpireMc),
			};
		}

		// 1000 Login {UUID, AuthToken}: the token login.php or signup_user.php issued.
		object Login(Session session, JObject body)
		{
			Account account;
			if (!Accounts.TryGetValue(body.Value<string>("UUID") ?? string.Empty, out account))
			{
				return new { Result = Result.NoUser };
			}
			if (account.Banned != null)
			{
				return new { Result = Result.BanedUser };
			}
			if (account.AuthToken == null || account.AuthToken != body.Value<string>("AuthToken"))
			{
				return new { Result = Result.AuthCheck };
			}
			session.Account = account;

			DateTime now = DateTime.UtcNow;
			account.LastLogin = now;
			int attend = Attend(account, now);
			UpdateBp(account, now);
			return new
			{
				Result = Result.Succeed,
				Consts = new[] { BpChargeSeconds, BpChargeGemValue, StageContinueGemValue },
				UserInfo = UserInfo(account, now),
				UserData = account.GoogleReviewed ? 1u : 0u,
				Attend = attend,
				Month = now.Month,
				Year = now.Year,
				Now = Time(now),
			};
		}

		// 1210 -> every owned card index; 1211 {CardIndexList} -> [index, level, ultimate count, pet serial, [rune serial per slot]].
		object GetCardIndexList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, CardIndexList = account.Cards.Keys.ToList() };
		}

		object GetCardInfoList(Account account, JObject body)
		{
			List<object[]> list = new List<object[]>();
			foreach (int index in Ids<int>(body, "CardIndexList"))
			{
				OwnedCard card;
				if (account.Cards.TryGetValue(index, out card))
				{
					list.Add(new object[] { card.Index, card.Level, card.UltimateCount, card.Pet, RuneSlots(card) });
				}
			}
			return new { Result = Result.Succeed, CardInfoList = list };
		}

		// 1230 -> monster serials; 1231 {MonsterIdList} -> [serial, index, size, card].
		object GetMonsterIdList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, MonsterIdList = account.Monsters.Keys.ToList() };
		}

		object GetMonsterInfoList(Account account, JObject body)
		{
			List<ulong[]> list = new List<ulong[]>();
			foreach (ulong serial in Ids<ulong>(body, "MonsterIdList"))
			{
				OwnedMonster monster;
				if (account.Monsters.TryGetValue(serial, out monster))
				{
					list.Add(new ulong[] { monster.Serial, (ulong)monster.Index, (ulong)monster.Size, (ulong)monster.Card });
				}
			}
			return new { Result = Result.Succeed, MonsterInfoList = list };
		}

		// 1250 -> rune serials; 1251 {RuneIdList} -> [serial, index, power, card].
		object GetRuneIdList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, RuneIdList = account.Runes.Keys.ToList() };
		}

		object GetRuneInfoList(Account account, JObject body)
		{
			List<ulong[]> list = new List<ulong[]>();
			foreach (ulong serial in Ids<ulong>(body, "RuneIdList"))
			{
				OwnedRune rune;
				if (account.Runes.TryGetValue(serial, out rune))
				{
					list.Add(new ulong[] { rune.Serial, (ulong)rune.Index, (ulong)rune.Power, (ulong)rune.Card });
				}
			}
			return new { Result = Result.Succeed, RuneInfoList = list };
		}

		static List<T> Ids<T>(JObject body, string name)
		{
			JArray ids = body[name] as JArray;
			return ids == null ? new List<T>() : ids.ToObject<List<T>>();
		}

		// 1260 {LastUpgradeStoneIndex} and 1270 {LastUltimateBookIndex}: pages of [index, count] after the last index.
		object GetUpgradeStoneList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, UpgradeStoneList_Light = Page(account.UpgradeStones, body.Value<int>("LastUpgradeStoneIndex")), CountPerPage };
		}

		object GetUltimateBookList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, UltimateBookList_Light = Page(account.UltimateBooks, body.Value<int>("LastUltimateBookIndex")), CountPerPage };
		}

		static List<int[]> Page(SortedDictionary<int, int> counts, int last)
		{
			return counts.Where(pair => pair.Key > last).Take(CountPerPage).Select(pair => new[] { pair.Key, pair.Value }).ToList();
		}

		// 1280 {LastLocalIndex}: a page of cleared locals after the last one; 1281 {LocalIndex} -> [local, area, stage, difficulty flags].
		object GetWorldClearedLocalIndexList(Account account, JObject body)
		{
			int last = body.Value<int>("LastLocalIndex");
			return new { Result = Result.Succeed, LocalIndexList = account.ClearedStages.Keys.Where(local => local > last).Take(CountPerPage).ToList(), CountPerPage };
		}

		object GetWorldClearedLocalInfoList(Account account, JObject body)
		{
			int local = body.Value<int>("LocalIndex");
			List<int[]> list = new List<int[]>();
			SortedDictionary<int, SortedDictionary<int, int>> areas;
			if (account.ClearedStages.TryGetValue(local, out areas))
			{
				foreach (KeyValuePair<int, SortedDictionary<int, int>> area in areas)
				{
					foreach (KeyValuePair<int, int> stage in area.Value)
					{
						list.Add(new[] { local, area.Key, stage.Key, stage.Value });
					}
				}
			}
			return new { Result = Result.Succeed, LocalInfoList = list };
		}

		// 2201 {GuildId}: 0 asks for the player's own guild, null when there is none.
		object GetGuildInfo(Account account, JObject body)
		{
			uint guildId = body.Value<uint>("GuildId");
			Guild guild = guildId == 0 ? GuildOf(account) : Guilds.GetValueOrDefault(guildId);
			if (guild == null && guildId != 0)
			{
				return new { Result = Result.NoGuild };
			}
			return new { Result = Result.Succeed, GuildInfo = guild == null ? null : GuildData(guild) };
		}

		// The client's GuildData members.
		object GuildData(Guild guild)
		{
			Account master = AccountById(guild.MasterId);
			return new
			{
				guild.GuildId,
				guild.Name,
				guild.Policy,
				guild.MasterId,
				MasterName = master == null ? string.Empty : master.Name,
				guild.ManagerId,
				MemberCount = guild.Members.Count,
				LeaderCard = master == null ? 0 : master.LeaderCard,
				guild.LeagueId,
				guild.LeagueLevel,
				Score = guild.Cp,
				AltarStuff = guild.FacilityStuff[(int)Facility.Altar],
				ClinicStuff = guild.FacilityStuff[(int)Facility.Clinic],
				GymStuff = guild.FacilityStuff[(int)Facility.Gym],
				CanteenStuff = guild.FacilityStuff[(int)Facility.Canteen],
				guild.Comment,
				guild.Memo,
				guild.BattleWeek,
				Created = new DateTimeOffset(guild.Created).ToUnixTimeSeconds(),
			};
		}

		// 2103 -> the user ids this player blocked.
		object GetBlockUserList(Account account, JObject body)
		{
			return new { Result = Result.Succeed, BlockUserList = account.BlockList };
		}

		// 2001 -> the gifts waiting in the present box.
		object GetGiftCount(Account account, JObject body)
		{
			return new { Result = Result.Succeed, GiftCount = account.Gifts.Count };
		}

		// 1640 -> seconds until the mystery spring can be collected again.
		object GetSpringRemainSeconds(Account account, JObject body)
		{
			return new { Result = Result.Succeed, SpringRemainSeconds = Math.Max(0, (int)Math.Ceiling((account.SpringReadyAt - DateTime.UtcNow).TotalSeconds)) };
		}
	}
}
