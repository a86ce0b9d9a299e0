using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monster march to the left until a card comes within attack range.
/// </summary>
public class MonsterRunState : RunState 
{
	Vector3 _localPos;
	bool _stop = false;

	protected override void OnEnableImpl()
	{
		_stop = false;
		PlayAnimation (BaseCharacter.Animation.Run, true);
	}

	protected override void UpdateImpl()
	{
		if (_stop)
			return;

		_localPos = transform.localPosition;
		_localPos.x -= Time.deltaTime * Character.GetMoveSpeed ();
		transform.localPosition = _localPos;

		StopCheck ();
	}

	void StopCheck()
	{
		// Range runs from attack range behind to 1 unit ahead of the damage point, matching the
		// attack state search; the user stops a monster as a card does.
		List<BaseCharacter> list = CharacterManager.GetRange ((int)CharacterManager.CharacterType.Card | (int)CharacterManager.CharacterType.User, Character.DamagePoint.x - Character.GetAttackRange(), Character.DamagePoint.x + 1.0f, false);
		if (0 < list.Count)
		{
			_stop = true;
			Character.ChangeState (BaseCharacter.State.Attack, false);
		}
	}
}
