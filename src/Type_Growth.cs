using UnityEngine;

/// <summary>
/// 성장 타입
/// </summary>
public enum Type_Growth
{
	Low,			// 초반.
	High,			// 후반.
	/// <summary>
	/// Medium is 2, after High (1), so the values do not follow the growth order.
	/// </summary>
	Medium,			// 중간형.
}
