/*
 * On enable, unflips the card and loops its wait animation.
 */
using UnityEngine;

public class CardWaitState : WaitState
{
	protected override void OnEnableImpl()
	{
		Character.FlipX = false;
		PlayAnimation (BaseCharacter.Animation.Wait, true);
	}
}
