/*
 * Runs a monster's attack cycle as substates. In Run it moves left, in Attack it waits for the
 * swing's animation event, and in Wait it sits out the attack cooldown. UpdateImpl applies a
 * requested substate and plays its animation. EventAnimation deals the damage. UpdateTargetMonster
 * finds targets and chooses between Wait and Run, and both the animation-end callback and the
 * update loop call it.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class MonsterAttackState : AttackState 
{
	enum AttackState
	{
		None = 0,
		Run,
		Attack,
		Wait,
	}

	float _moveSpeed;

	Vector3 _localPos;

	BaseCharacter targetCard = null;

	AttackState _currentState = AttackState.None;
	AttackState _changeState = AttackState.Attack;

	/// <summary>
	/// Cooldown timer, counted down while running or waiting. It starts at 0, so the first swing is
	/// immediate. It is reloaded only once it has gone negative. OnEnableImpl does not reset it, so
	/// time left over carries into the next attack state.
	/// </summary>
	float _attackSpeed = 0;

	protected override void OnEnableImpl()
	{
		_currentState = AttackState.None;
		_changeState  = AttackState.None;

		targetCard = null;

		_moveSpeed = Character.GetMoveSpeed();

		// UpdateTargetMonster sets Wait when a target is in range, and this overrides it with an
		// immediate Attack.
		if (UpdateTargetMonster (false))
		{
			_changeState = AttackState.Attack;
			PlayAnimation (BaseCharacter.Animation.Attack, false);
		}
	}

	protected override void UpdateImpl()
	{
		if (_currentState != _changeState)
		{
			_currentState = _changeState;
			switch (_currentState)
			{
			case AttackState.Run:
				PlayAnimation(BaseCharacter.Animation.Run, true);
				break;
			case AttackState.Attack:
				PlayAnimation(BaseCharacter.Animation.Attack, false);
				break;
			case AttackState.Wait:
				PlayAnimation(BaseCharacter.Animation.Wait, true);
				if (_attackSpeed < 0)
					_attackSpeed = Character.GetAttackSpeed ();
				break;
			}
		}

		switch (_changeState) 
		{
		case AttackState.Run:
			_localPos = transform.localPosition;
			_localPos.x -= Time.deltaTime * _moveSpeed;
			transform.localPosition = _localPos;

			_attackSpeed -= Time.deltaTime;
			// Expiry is checked before UpdateTargetMonster runs, because that call reloads a
			// negative timer. With an attack speed of 1.5, a monster that reaches a target 0.4
			// seconds after a swing waits out the remaining 1.1 seconds in Wait.
			bool updateCheck = _attackSpeed < 0;
			if (UpdateTargetMonster(false) && updateCheck)
			{
				_changeState = AttackState.Attack;
				PlayAnimation (BaseCharacter.Animation.Attack, false);
			}

			break;
		case AttackState.Attack:
			break;
		case AttackState.Wait:
			_attackSpeed -= Time.deltaTime;
			if (_attackSpeed < 0)
			{
				if (UpdateTargetMonster(false))
				{
					_changeState = AttackState.Attack;
					PlayAnimation (BaseCharacter.Animation.Attack, false);
				}
				else
				{
					_changeState = AttackState.Run;
				}
			}
			else
			{
				// With wait true, only an empty range has an effect: the target is cleared and the
				// monster goes back to Run.
				UpdateTargetMonster(true);
			}
			break;
		}
	}

	public override void EventAnimation (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (_currentState == AttackState.Attack && null != targetCard)
		{
			if (targetCard.IsEnable)
			{
				targetCard.Damage(Character, Character.GetAttack(targetCard.GetAttribute(), targetCard.GetSkinType()), Character.GetAttribute(), Character.GetEffectName());

				MonsterCharacter monster = (MonsterCharacter)Character;
				// The main hit shows the effect, and each repeat hit adds no effect. A count of 3
				// lands three hits in all.
				for (int i = 0; i < monster.MonsterData.ContinuousAttackCount - 1; ++i)
					targetCard.Damage (Character, Character.GetAttack (targetCard.GetAttribute (), targetCard.GetSkinType ()), Character.GetAttribute (), string.Empty);

				// Hits up to MultipleAttackCount - 1 other cards in range, and the user is not
				// among them. A count of 3 hits at most two extra cards.
				if (monster.MonsterData.MultipleAttackCount > 1)
				{
					List<BaseCharacter> targetCardies = CharacterManager.GetRange((int)CharacterManager.CharacterType.Card, Character.DamagePoint.x - Character.GetAttackRange(), Character.DamagePoint.x + 1.0f, true);
					int maxAttackCount = monster.MonsterData.MultipleAttackCount - 1;
					for (int i = 0; i < targetCardies.Count; ++i)
						if (targetCard != targetCardies[i])
						{
							if (maxAttackCount <= 0)
								break;
							targetCardies[i].Damage (Character, Character.GetAttack (targetCardies[i].GetAttribute (), targetCardies[i].GetSkinType ()), Character.GetAttribute (), Character.GetEffectName());
							maxAttackCount--;
						}
				}
			}
			else
			{
				_changeState = AttackState.Run;
				PlayAnimation(BaseCharacter.Animation.Run, true);
			}
		}
	}

	public override void EndAnimationDelegate (Spine.AnimationState state, int trackIndex)
	{
		// Runs only if the swing ended and no other substate was requested during it. It then
		// re-targets, which switches to Wait or Run.
		if (_currentState == AttackState.Attack && _changeState == AttackState.Attack)
		{
			UpdateTargetMonster (false);
		}
	}

	bool UpdateTargetMonster(bool wait)
	{
		// Cards and the user are looked for from attack range behind the damage point to 1 unit
		// ahead, because monsters move left.
		List<BaseCharacter> list = CharacterManager.GetRange ((int)CharacterManager.CharacterType.Card | (int)CharacterManager.CharacterType.User, Character.DamagePoint.x - Character.GetAttackRange(), Character.DamagePoint.x + 1.0f, true);
		if (list.Count > 0 && wait == false)
		{
			targetCard = list [0];
			_changeState = AttackState.Wait;
			if (_attackSpeed < 0)
				_attackSpeed = Character.GetAttackSpeed ();
			
			// Attack does not loop, so when the request comes from the end of a swing the wait
			// animation is started here.
			if( _currentState == AttackState.Attack)
			{
				PlayAnimation (BaseCharacter.Animation.Wait, true);
			}
		}
		else if (list.Count == 0)
		{
			targetCard = null;
			_changeState = AttackState.Run;
		}
		return null != targetCard;
	}
}
