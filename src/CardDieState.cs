/*
 * Retreat after death: faces left and runs back at three times move speed. Past the card out
 * position it faces right and enters Ready, where CardCharacter resets its cost.
 */
using UnityEngine;

public class CardDieState : DieState
{
	private float _moveSpeed;
	private Vector3 _localPos;
	private bool _stop = false;

	protected override void OnEnableImpl()
	{
		_stop = false;
		Character.FlipX = true;
		_moveSpeed = Character.GetMoveSpeed() * 3;
		
		PlayAnimation(BaseCharacter.Animation.Run, true);
	}
	
	protected override void UpdateImpl()
	{
		if(_stop)
			return;
		
		_localPos = transform.localPosition;
		_localPos.x -= Time.deltaTime * _moveSpeed;
		transform.localPosition = _localPos;
		
		StopCheck();
	}
	
	private void StopCheck()
	{
		if(CharacterManager.GetCardOutPositionX() > transform.position.x)
		{
			Character.FlipX = false;
			Character.ChangeState(BaseCharacter.State.Ready, true);
		}
	}
}
