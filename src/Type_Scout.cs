using UnityEngine;

public enum Type_Scout
{
	Error,				// 에러.
	Gold_Normal,		// 골드 일반.
	Gold_Rare,			// 골드 고급.
	Diamond_Normal,		// 다이아 일반.

	/// <summary>
	/// Max is 4, one past Diamond_Normal; Error is 0.
	/// </summary>
	Max,
}
