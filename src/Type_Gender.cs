using UnityEngine;

public enum Type_Gender
{
	/// <summary>
	/// There is no unknown member: Male is 0, so an unset value reads as male.
	/// </summary>
	Male,			// 남성
	Female			// 여성
}
