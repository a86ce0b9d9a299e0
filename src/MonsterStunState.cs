/*
 * Freezes the monster's animation while it is stunned.
 */
using UnityEngine;

public class MonsterStunState : StunState
{
	protected override void OnEnableImpl()
	{
		Character.StopAnimation ();

		// 애니메이션 재개시 초기화
		Character.ResetLastAnimationInfo();
	}
}
