/*
 * Log message kinds with implicit sequential values, starting from None at 0.
 */
using UnityEngine;

/// <summary>
/// 로그 문구 종류.
/// </summary>
public enum LogText
{
	None = 0,
	/// <summary>
	/// Guild_Contributed is 1, and each later member counts up by one, so RecvGuildStuff ends at
	/// 36; inserting a member in the middle shifts every later value.
	/// </summary>
	Guild_Contributed,
	Guild_Support_Stage_Challenged,
	Guild_Joined,
	Guild_Left_the_guild,
	Guild_Appointed_Manager,
	Guild_Appointed_Master,
	Guild_Battle_Result,
	Guild_AttackStart,
	Guild_Cheer,
	Guild_Prayer,
	Support_Stage_Challenged,
	My_AP_Restored,
	My_Stage_FirstClear,
	My_StageCompleted_ItemReceived,
	My_Hero_Hired,
	My_Medal_Change,
	My_Used_Awaken,
	My_Left_the_guild,
	/// <summary>
	/// Guild_Assaulted is 19 and sits after the My_ entries, so the values are not grouped by
	/// prefix.
	/// </summary>
	Guild_Assaulted,
	EventCompensation_Hero,
	EventCompensation_Gold,
	EventCompensation_Medal,
	EventCompensation_Gem,
	AttendCompensation_Gold,
	AttendCompensation_Medal,
	AttendCompensation_Gem,
	AttendCompensation_GuildStuff,
	AttendCompensation_Item,
	RecvExp,
	RecvLevel,
	RecvGold,
	RecvGem,
	RecvMedal,
	RecvAp,
	RecvGp,
	RecvGuildStuff,
}
