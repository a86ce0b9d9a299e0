/*
 * Packet type identifiers with explicit integer codes, grouped in blocks of one hundred per
 * feature, from Login at 1000 up to internal entries at 9000. Because every value is explicit,
 * reordering members leaves the codes unchanged, but editing a number changes what is sent or
 * matched.
 */
using UnityEngine;

/// <summary>
/// 패킷 종류.
/// </summary>
public enum PacketID
{
    Login = 1000,

    SetLeaderCard = 1100,
    SetUserComment = 1101,

    /// <summary>
    /// Most lookups come in pairs, an index or id list at x0 followed by the info list at x1, for
    /// example GetCardIndexList 1210 then GetCardInfoList 1211; GetMonsterBookList 1240 stands
    /// alone.
    /// </summary>
    GetCardIndexList = 1210,
    GetCardInfoList = 1211,
    GetCardBookIndexList = 1220,
    GetCardBookInfoList = 1221,
    GetMonsterIdList = 1230,
    GetMonsterInfoList = 1231,
    GetMonsterBookList = 1240,
    GetRuneIdList = 1250,
    GetRuneInfoList = 1251,
    /// <summary>
    /// Each _Light variant takes the lower code of its pair, here 1260 and 1270.
    /// </summary>
    GetUpgradeStoneList_Light = 1260,
    GetUpgradeStoneList = 1261,
    GetUltimateBookList_Light = 1270,
    GetUltimateBookList = 1271,
    GetWorldClearedLocalIndexList = 1280,
    GetWorldClearedLocalInfoList = 1281,

    CardEvolution = 1300,
    CardSell = 1301,
    CardUltimate = 1302,
    CardUpgrade = 1303,
    CardStore = 1304,
    CardRestore = 1305,

    MonsterEquip = 1400,
    MonsterSell = 1401,
    /// <summary>
    /// The code 1402 is skipped here, and 1502 is skipped for runes, so values are not contiguous
    /// within a group.
    /// </summary>
    MonsterUpgrade = 1403,

    RuneEquip = 1500,
    RuneSell = 1501,
    RuneUpgrade = 1503,

    Scout = 1600,
    GetMedalExchangeCardIndexList = 1610,
    MedalExchange = 1611,
    ReceiveMonthlyCard = 1622,
    BpCharge = 1630,
    GetSpringRemainSeconds = 1640,
    GetSpringReward = 1641,
    GetGoogleReviewReward = 1650,

    StageStart = 1700,
    /// <summary>
    /// StageStart_Light is 1705, listed out of numeric order after StageStart 1700; the daily and
    /// event dungeon light starts use the same +5 offset, 1805 and 1905.
    /// </summary>
    StageStart_Light = 1705,
    StageClear = 1701,
    StageFail = 1702,
    StageContinue = 1703,
    StageSweep = 1704,

    DailyDungeonStart = 1800,
    DailyDungeonStart_Light = 1805,
    DailyDungeonClear = 1801,
    DailyDungeonFail = 1802,
    DailyDungeonContinue = 1803,

    EventDungeonStart = 1900,
    EventDungeonStart_Light = 1905,
    EventDungeonClear = 1901,
    EventDungeonFail = 1902,
    EventDungeonContinue = 1903,
    GetEventDungeonList = 1904,

    /// <summary>
    /// Gift codes begin at 2001 and skip 2003.
    /// </summary>
    GetGiftCount = 2001,
    GetGiftIdList = 2002,
    GetGiftInfoList = 2004,
    ReceiveGift = 2005,

    UserSearch = 2100,
    GetPersonalInfo = 2101,
    GetFavoriteUserList = 2102,
    GetBlockUserList = 2103,
    GetUserMessageList = 2104,
    GetUserMessageInfo = 2105,
    SetFavoriteUser = 2106,
    SetBlockUser = 2107,
    SendUserMessage = 2108,

    GuildCreate = 2200,
    GetGuildInfo = 2201,
    GetGuildMemberList = 2202,
    GetGuildMonsterList = 2203,
    SetGuildManager = 2204,
    GuildMasterDelegate = 2205,
    GuildManagerDelegate = 2206,
    SetGuildPolicy = 2207,
    SetGuildComment = 2208,
    SetGuildMemo = 2209,
    SetGuildBattleWeek = 2210,
    GuildMemberBanish = 2211,
    GuildLeave = 2212,
    GuildDisband = 2213,
    GuildFacilityUpgrade = 2214,
    SetGuildShareMonsterList = 2215,
    SetGuildDefenceMonsterList = 2216,
    GetRecommendGuildList = 2217,
    SearchGuildList = 2218,
    GetGuildJoinList = 2219,
    GuildJoinRequest = 2220,
    GuildJoinReply = 2221,

    GuildAttackStart = 2300,
    GuildAttackSuccess = 2301,
    GuildAttackFail = 2302,
    /// <summary>
    /// Guild battle codes skip 2303, going from GuildAttackFail 2302 to GuildPrayer 2304.
    /// </summary>
    GuildPrayer = 2304,
    GuildCheer = 2305,
    GetGuildBattleInfoList = 2306,

    GetGuildLogIdList = 3000,
    GetGuildLogInfo = 3001,

    SendChatMsg = 3101,
    ChatRoomJoin = 3102,
    ChatRoomLeave = 3103,
    SendChatBattleSupport = 3104,
    SetChatUserLeaderCard = 3105,

    SendGuildChatMsg = 3201,
    GuildChatJoin = 3202,
    GuildChatLeave = 3203,
    SendGuildChatBattleSupport = 3204,
    SetGuildChatUserLeaderCard = 3205,

    /// <summary>
    /// RecvMsg 3300 and ResponseBattleSupport 3400 each occupy a block on their own.
    /// </summary>
    RecvMsg = 3300,

    ResponseBattleSupport = 3400,

    /// <summary>
    /// The API_ entries run contiguously from 8000 to 8010.
    /// </summary>
    API_GetOnlineData = 8000,
    API_ReloadUserInfo = 8001,
    API_MutingUser = 8002,
    API_UnmutingUser = 8003,
    API_KickingUser = 8004,
    API_SendGift = 8005,
    API_Charge = 8006,
    API_SendGuildLog = 8007,
    API_ForceLogout = 8008,
    API_InterSendMsg = 8009,
    API_ChargeMonthlyCard = 8010,

    /// <summary>
    /// The 9000 block holds three entries, AddGuildLog, LogoutPlayer and InterSendMsg, numbered
    /// 9000 to 9002.
    /// </summary>
    AddGuildLog = 9000,
    LogoutPlayer = 9001,
    InterSendMsg = 9002,
}
