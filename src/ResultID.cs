/*
 * Server result codes with explicit values: Succeed is 0, and the errors follow consecutively from
 * 1 to 61 with no gaps.
 */
using UnityEngine;

/// <summary>
/// 서버 응답 결과.
/// </summary>
public enum ResultID
{
    Succeed = 0,
    /// <summary>
    /// Any nonzero value is an error entry, and Error_Unknown takes 1.
    /// </summary>
    Error_Unknown = 1,
    Error_Database = 2,
    Error_InputData = 3,
    /// <summary>
    /// The Error_No entries cover 4 through 15, one per kind of record.
    /// </summary>
    Error_NoData = 4,
    Error_NoUser = 5,
    Error_NoCard = 6,
    Error_NoCardBook = 7,
    Error_NoSavedCard = 8,
    Error_NoMonster = 9,
    Error_NoRune = 10,
    Error_NoGuild = 11,
    Error_NoGuildMember = 12,
    Error_NoGuildMonster = 13,
    Error_NoGuildLeague = 14,
    Error_NoGuildBattle = 15,
    /// <summary>
    /// The Error_NotEnough_ entries occupy 16 through 26, ending with Error_NotEnough_Time at 26.
    /// </summary>
    Error_NotEnough_Gold = 16,
    Error_NotEnough_Diamond = 17,
    Error_NotEnough_Medal = 18,
    Error_NotEnough_Bp = 19,
    Error_NotEnough_Gp = 20,
    Error_NotEnough_GuildStuff = 21,
    Error_NotEnough_UpgradeStone = 22,
    Error_NotEnough_UltimateBook = 23,
    Error_NotEnough_UserLevel = 24,
    Error_NotEnough_CardLevel = 25,
    Error_NotEnough_Time = 26,
    Error_Expired_Time = 27,
    Error_NotGuildJoin = 28,
    Error_NotGuildLeagueJoin = 29,
    Error_NoAuthorityUser = 30,
    Error_GuildLeagueClosed = 31,
    Error_NoStartGuildBattle = 32,
    Error_NoStartStage = 33,
    Error_LeaderCard = 34,
    Error_MaxUpgrade = 35,
    Error_MaxUltimate = 36,
    Error_MaxCarryCard = 37,
    Error_AlreadyEquiped = 38,
    Error_AlreadyGuildJoined = 39,
    /// <summary>
    /// Name checks use two adjacent codes, wrong length at 40 and duplicate name at 41.
    /// </summary>
    Error_WrongLength_Name = 40,
    Error_Duplicate_Name = 41,
    Error_Duplicate_UUID = 42,
    Error_MaxBp = 43,
    Error_TargetLevel = 44,
    Error_CanNotJoinChatRoom = 45,
    Error_MaxGuildMember = 46,
    Error_ExistsMember = 47,
    Error_JoinedGuildLeague = 48,
    Error_NoPrevStageClear = 49,
    Error_BanedUser = 50,
    Error_NotFoundGameServer = 51,
    Error_AuthCheck = 52,
    Error_BlockedUser = 53,
    Error_GuildMaster = 54,
    Error_MaxCarryMonster = 55,
    Error_MaxCarryRune = 56,
    Error_NoWorldCleared = 57,
    Error_NoCleardCurStage = 58,
    Error_NotFoundChatServer = 59,
    Error_AlreadyReceived = 60,
    /// <summary>
    /// Error_PacketEncrypt, at 61, is the highest code.
    /// </summary>
    Error_PacketEncrypt = 61,
}
