using UnityEngine;

/// <summary>
/// 베너 이벤트 타입
/// </summary>
public enum Type_EventBanner
{
	/// <summary>
	/// None is 0, so an unset value means no banner action.
	/// </summary>
	None,				// 없음.
	ImageOnly,		// 이미지만 보여줌.
	WebLink,			// 구글플레이 웹 페이지 이동.
	SceneChange,		// 인게임 씬 이동.
	EventDungeonLink,	// 이벤트 던전 이동, 여러 던전이면 표시됨.
	DailyDungeonLink,	// 일일 던전 이동, 여러 던전이면 표시됨.
	GoogleAppraisal,	// 구글 어프레이설 정해진 곳으로 이동 .
}
