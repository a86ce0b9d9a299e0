/*
 * Healer run state: moves right at move speed each frame and switches to Attack once a list-8
 * monster lies between one unit behind the damage point and attack range ahead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCureRunState : RunState
{
	private Vector3 _localPos;
	private bool _stop = false;

	protected override void OnEnableImpl()
	{
		_stop = false;
		Character.FlipX = false;
		PlayAnimation(BaseCharacter.Animation.Run, true);
	}
	
	protected override void UpdateImpl()
	{
		if(_stop)
			return;
		
		_localPos = transform.localPosition;
		_localPos.x += Time.deltaTime * Character.GetMoveSpeed();
		transform.localPosition = _localPos;
		StopCheck();
	}
	
	private void StopCheck()
	{
		List<BaseCharacter> monsterList = CharacterManager.GetRange(8, Character.DamagePoint.x-1f, Character.DamagePoint.x + Character.GetAttackRange());
		if(0 < monsterList.Count)
		{
			ChangeState(BaseCharacter.State.Attack);
		}
	}
}
