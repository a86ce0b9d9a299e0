using UnityEngine;

// 메시지 종류.
public enum Type_MsgId { 
	
	// 사용자 채팅.

	Error 							= 0, 
	/// <summary>
	/// Codes are grouped by range: chat in the tens, server messages from 100, support from 200,
	/// guild logs from 300 and guild battle logs from 400.
	/// </summary>
	Chat							= 10,					// 채팅.
	GChat							= 20,					// 길드채팅.

	// 서버에서 전송하는 메시지.
	ForceLogout						= 100,					// 강제 로그아웃.
	Charge							= 110,					// 충전 완료.
	ChargeMonthlyCard				= 111,					// 월정액 충전 완료.
	Notice							= 112,					// 배너 공지.
	UpdateUserInfo					= 113,					// 사용자 업데이트 정보.
	Kick							= 114,					// 강퇴.

	// 지원 요청.
	Support_Request					= 200,					// 유물 스테이지 지원 요청.
	GSupport_Request				= 210,					// 길드 스테이지 지원 요청.
	Support_Response				= 220,					// 지원 완료 됨.

	// 길드 로그.
	GLog_Start						= 300,					// 길드 로그 시작.
	/// <summary>
	/// Guild log entries lie strictly between GLog_Start (300) and GLog_End (307); a new entry goes
	/// before the end marker, which then moves up.
	/// </summary>
	GLog_FacilityUpgrade			= 301,					// 길드 시설 업그레이드.
	GLog_MemberJoin					= 302,					// 길드원 가입.
	GLog_MemberLeave				= 303,					// 길드원 탈퇴.
	GLog_ManagerChange				= 304,					// 매니저 변경.
	GLog_MasterChange				= 305,					// 길드 마스터 변경.
	GLog_LeagueResult				= 306,					// 길드 리그 결과.
	
	GLog_End						= 307,					// 길드 로그 끝.

	GLog_Battle_Start				= 400,					// 길드전 로그 시작.
	/// <summary>
	/// Battle log entries lie strictly between 400 and GLog_Battle_End (406).
	/// </summary>
	GLog_AttackStart				= 401,					// 공격 개시.
	GLog_AttackSuccess				= 402,					// 공격 성공.
	GLog_Defence					= 403,					// 방어.
	GLog_Cheer						= 404,					// 응원.
	GLog_Prayer						= 405,					// 기도.

	GLog_Battle_End					= 406,					// 길드전 로그 끝.

	Guild_Joined					= 500,					// 길드 가입.
}
