/*
 * Card run state: each frame it broadcasts ArrivedGoal while x is past 18, then moves right at
 * move speed. It stops and switches to Attack when a monster lies from one unit behind the damage
 * point to attack range ahead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardRunState : RunState
{
	Vector3 _localPos;
	bool _stop = false;

	protected override void OnEnableImpl()
	{
		_stop = false;
		Character.FlipX = false;
		PlayAnimation(BaseCharacter.Animation.Run, true);
	}

	protected override void UpdateImpl()
	{
		if (_stop)
			return;

		CheckArrivedGoal();

		_localPos = transform.localPosition;
		_localPos.x += Time.deltaTime * Character.GetMoveSpeed();
		transform.localPosition = _localPos;

		StopCheck ();
	}

	void StopCheck()
	{
		List<BaseCharacter> list = CharacterManager.GetRange ((int)CharacterManager.CharacterType.Monster, Character.DamagePoint.x - 1.0f, Character.DamagePoint.x + Character.GetAttackRange (), false);
		if (0 < list.Count)
		{
			// Freezes movement until OnEnableImpl runs again.
			_stop = true;
			Character.ChangeState (BaseCharacter.State.Attack, false);
		}
	}

	void CheckArrivedGoal()
	{
		if (18.0f < transform.position.x)
			transform.root.BroadcastMessage(MessageID.StageMsg.ArrivedGoal.ToString());
	}
}
