// Stand-in for the game server's database: one player account and what it owns, plus guilds, gifts and messages.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public class Account
	{
		public int UserId;
		public string UUID;
		public string Name;
		public string AuthToken;
		public string Banned;

		public int Level;
		public int Exp;
		public long Gold;
		public int Diamond;
		public int Medal;
		public int GuildStuff;
		public int Bp;
		public DateTime BpTime;
		public int Gp;
		public int LeaderCard;
		public uint GuildId;
		// In a guild (or applying): the two pets shared with it, when the player joined, the CP gathered for it.
		public List<ulong> GuildMonsters = new List<ulong>();
		public DateTime GuildJoined;
		public int GuildCp;
		// The guild attack started and not yet reported: the target guild (0 none) and the difficulty.
		public uint AttackTarget;
		public int AttackDifficulty;
		public DateTime LastLogin;
		public bool GoogleReviewed;
		public int BuyCount;
		public DateTime LastMc;
		public DateTime ExpireMc;

		public int AttendCount;
		public DateTime LastAttend;
		public DateTime SpringReadyAt;

		public Dictionary<int, OwnedCard> Cards = new Dictionary<int, OwnedCard>();
		public Dictionary<ulong, OwnedMonster> Monsters = new Dictionary<ulong, OwnedMonster>();
		public Dictionary<ulong, OwnedRune> Runes = new Dictionary<ulong, OwnedRune>();
		public SortedDictionary<int, int> UpgradeStones = new SortedDictionary<int, int>();
		public SortedDictionary<int, int> UltimateBooks = new SortedDictionary<int, int>();
		// The albums: every card index found, with its stored level and awakenings (level 0: found, not stored); every pet index found.
		public SortedDictionary<int, int[]> CardBook = new SortedDictionary<int, int[]>();
		public SortedSet<int> MonsterBook = new SortedSet<int>();
		// local -> area -> stage -> difficulty flags (2 Easy, 4 Normal, 8 Hard)
		public SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, int>>> ClearedStages = new SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, int>>>();
		public List<List<int>> PartyList = new List<List<int>>();
		public List<Gift> Gifts = new List<Gift>();
		public List<int> BlockList = new List<int>();
		public List<UserMessage> Messages = new List<UserMessage>();
		// The profile: its comment, the favourites, the public chat room last joined.
		public string Comment = string.Empty;
		public List<int> FavoriteList = new List<int>();
		public int ChatId;

		// The last stage this player asked support for, when, and who answered.
		public int SupportStage;
		public DateTime SupportRequested;
		public List<int> Supporters = new List<int>();
		public StagePlay Playing;
		// event id -> difficulty flags cleared (as a stage's: 2 Easy, 4 Normal, 8 Hard, 16 Very hard)
		public Dictionary<int, int> EventCleared = new Dictionary<int, int>();
	}

	// A stage started and not yet reported, with what it drops (decided at the start).
	public class StagePlay
	{
		public int Start;
		public JObject Stage;
		public int Monster;
		public int Rune;
		public Dictionary<int, int> Stones = new Dictionary<int, int>();
		public int EventCard;
	}

	public class OwnedCard
	{
		public int Index;
		public int Level = 1;
		public int UltimateCount;
		public ulong Pet;
		public List<ulong> Runes = new List<ulong>();
	}

	public class OwnedMonster
	{
		public ulong Serial;
		public int Index;
		public int Size;
		public int Card;
	}

	public class OwnedRune
	{
		public ulong Serial;
		public int Index;
		public int Power;
		public int Card;
	}

	public class Gift
	{
		public int GiftId;
		public int GiftType;
		public int ItemType;
		public int ItemCode;
		public int ItemValue;
		public int ItemCount;
		public DateTime Created;
	}

	// A private message, held by both its sender and its addressee.
	public class UserMessage
	{
		public int MessageId;
		public int FromUserId;
		public int ToUserId;
		public string Text;
		public DateTime Created;
	}

	public class Guild
	{
		public uint GuildId;
		public string Name;
		public int Policy;
		public int MasterId;
		public int ManagerId;
		public List<int> Members = new List<int>();
		// Guild material donated to each facility (the client's Type_GuildFacility 1-4); the levels follow from GuildFacilitiesStuffPerLevel.
		public int[] FacilityStuff = new int[5];
		// The defence team: [owner, serial] of five members' shared pets, zeros for an empty slot.
		public List<ulong[]> Defence = new List<ulong[]> { new ulong[2], new ulong[2], new ulong[2], new ulong[2], new ulong[2] };
		// Guild battles: the league (0 none) and its level, the CP gathered, the combo, the prayers (lasting until PrayerExpire) and cheers.
		public int LeagueId;
		public int LeagueLevel;
		public int Cp;
		public int ComboCount;
		public string LastComboUserName = string.Empty;
		public int LastAttackGuildId;
		public int PrayerCount;
		public DateTime PrayerExpire;
		public int CheerCount;
		public string Comment = string.Empty;
		public string Memo = string.Empty;
		public int BattleWeek;
		public List<int> Applicants = new List<int>();
		public DateTime Created;
		public List<GuildLog> Logs = new List<GuildLog>();
	}

	// A guild or guild battle log line, as the client's RecvMsg reads it.
	public class GuildLog
	{
		public ulong LogId;
		public int MsgId;
		public object Data;
		public DateTime Created;
	}

	// The server's result codes (the client's ResultID).
	public static class Result
	{
		public const int Succeed = 0;
		public const int Unknown = 1;
		public const int InputData = 3;
		public const int NoData = 4;
		public const int NoUser = 5;
		public const int NoCard = 6;
		public const int NoSavedCard = 8;
		public const int NoMonster = 9;
		public const int NoRune = 10;
		public const int NoGuild = 11;
		public const int NoGuildMember = 12;
		public const int NoGuildMonster = 13;
		public const int NoGuildLeague = 14;
		public const int NoGuildBattle = 15;
		public const int NotEnoughGold = 16;
		public const int NotEnoughDiamond = 17;
		public const int NotEnoughMedal = 18;
		public const int NotEnoughBp = 19;
		public const int NotEnoughGp = 20;
		public const int NotEnoughGuildStuff = 21;
		public const int NotEnoughUpgradeStone = 22;
		public const int NotEnoughUltimateBook = 23;
		public const int NotEnoughUserLevel = 24;
		public const int NotEnoughCardLevel = 25;
		public const int NotEnoughTime = 26;
		public const int ExpiredTime = 27;
		public const int NotGuildJoin = 28;
		public const int NotGuildLeagueJoin = 29;
		public const int NoAuthorityUser = 30;
		public const int NoStartGuildBattle = 32;
		public const int NoStartStage = 33;
		public const int LeaderCard = 34;
		public const int MaxUpgrade = 35;
		public const int MaxUltimate = 36;
		public const int MaxCarryCard = 37;
		public const int AlreadyEquiped = 38;
		public const int AlreadyGuildJoined = 39;
		public const int WrongLengthName = 40;
		public const int DuplicateName = 41;
		public const int DuplicateUUID = 42;
		public const int TargetLevel = 44;
		public const int CanNotJoinChatRoom = 45;
		public const int MaxGuildMember = 46;
		public const int ExistsMember = 47;
		public const int BanedUser = 50;
		public const int AuthCheck = 52;
		public const int BlockedUser = 53;
		public const int GuildMaster = 54;
		public const int MaxCarryMonster = 55;
		public const int MaxCarryRune = 56;
		public const int NoCleardCurStage = 58;
		public const int AlreadyReceived = 60;
	}
}
