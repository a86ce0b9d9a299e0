/*
 * Drives a card character through its attack loop: it runs right until a character is within its
 * attack range, attacks, then waits out a cooldown before it attacks again or runs on. Changes are
 * requested by writing _changeState, and UpdateImpl applies each change once per frame with the
 * matching animation. UpdateTargetMonster both picks the target and requests Wait or Run. Damage
 * is dealt from the Spine animation event, and the end of the attack animation looks for a target
 * again. Running past x 18 broadcasts ArrivedGoal to the root.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardAttackState : global::AttackState
{
	private float _moveSpeed;
	private Vector3 _localPos;
	private BaseCharacter targetMonster;
	private AttackState _currentState;
	/// <summary>
	/// _changeState is the requested state and _currentState the applied one; they differ until the
	/// next UpdateImpl applies the request.
	/// </summary>
	private AttackState _changeState = AttackState.Attack;
	
	/// <summary>
	/// Seconds left before the next attack; it counts down in Run and Wait and is refilled from
	/// GetAttackSpeed only once it is below zero, so a cooldown already running is not restarted.
	/// </summary>
	private float _attackSpeed;
	
	private enum Event
	{
		attack,
	}
	
	private enum AttackState
	{
		None,
		Run,
		Attack,
		Wait,
	}
	
	protected override void OnEnableImpl()
	{
		_currentState = AttackState.None;
		_changeState = AttackState.None;
		targetMonster = null;
		
		_moveSpeed = Character.GetMoveSpeed();
		// On a hit UpdateTargetMonster requests Wait; the Attack set next overrides it, so the
		// first attack starts at once.
		if(UpdateTargetMonster(false))
		{
			_changeState = AttackState.Attack;
			PlayAnimation(BaseCharacter.Animation.Attack, false);
		}
	}
	
	protected override void UpdateImpl()
	{
		if (_currentState != _changeState) {
			_currentState = _changeState;

			switch(_currentState)
			{
			case AttackState.Run:
				PlayAnimation(BaseCharacter.Animation.Run, true);
				break;
			case AttackState.Attack:
				PlayAnimation(BaseCharacter.Animation.Attack, false);
				break;
			case AttackState.Wait:
				PlayAnimation(BaseCharacter.Animation.Wait, true);
				
				if(0 > _attackSpeed)
				{
					_attackSpeed = Character.GetAttackSpeed();
				}
				break;
			}
		}

		switch(_changeState)
		{
		case AttackState.Run:
			_localPos = transform.localPosition;
			_localPos.x += Time.deltaTime * _moveSpeed;
			transform.localPosition = _localPos;
			
			_attackSpeed -= Time.deltaTime;
			// Read before UpdateTargetMonster, which refills a spent cooldown; read afterwards it
			// would see the refilled value.
			bool checkAttackSpeed = 0 > _attackSpeed;
			if(UpdateTargetMonster(false) && checkAttackSpeed)
			{
				_changeState = AttackState.Attack;
				PlayAnimation(BaseCharacter.Animation.Attack, false);
			}

			CheckArrivedGoal();
			break;
		case AttackState.Attack:
			break;
		case AttackState.Wait:
			_attackSpeed -= Time.deltaTime;
			if(0 > _attackSpeed)
			{
				if(UpdateTargetMonster(false))
				{
					_changeState = AttackState.Attack;
					PlayAnimation(BaseCharacter.Animation.Attack, false);
				}
				else
				{
					_changeState = AttackState.Run;	
				}
			}
			else
			{
				// With wait true a target in range is not taken; only an empty range clears the
				// target and requests Run.
				UpdateTargetMonster(true);
			}	
			break;
		}
	}
		
	public override void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if(_currentState == AttackState.Attack && null != targetMonster)
		{
			if(targetMonster.IsEnable)
			{
				targetMonster.Damage(Character, Character.GetAttack(targetMonster.GetAttribute(), targetMonster.GetSkinType()), Character.GetAttribute(), Character.GetEffectName());
			
				CardCharacter card = (CardCharacter)Character;
				// The first hit shows the effect and the ContinuousAttackCount - 1 extra hits pass
				// no effect name, so a count of 3 gives three hits and one effect.
				for(int index = 0; index < (card.CardData.ContinuousAttackCount - 1); index++)
				{
					targetMonster.Damage(Character, Character.GetAttack(targetMonster.GetAttribute(), targetMonster.GetSkinType()), Character.GetAttribute(), string.Empty);
				}
				
				
				if(1 < card.CardData.MultipleAttackCount)
				{
					List<BaseCharacter> characterList = CharacterManager.GetRange(8, Character.DamagePoint.x-1, Character.DamagePoint.x + Character.GetAttackRange());
	
					// Up to MultipleAttackCount - 1 other characters in range are hit too, in list
					// order; a count of 3 hits the target and two more.
					int attackCount = card.CardData.MultipleAttackCount - 1;
					for(int index = 0; index < characterList.Count; index++)
					{
						if(targetMonster != characterList[index])
						{
							if(0 >= attackCount)
							{
								break;
							}
			
							characterList[index].Damage(Character, Character.GetAttack(characterList[index].GetAttribute(), characterList[index].GetSkinType()), Character.GetAttribute(), Character.GetEffectName());
							attackCount--;
						}
					}
				}
				
				if(card.CardData.AttackType == Type_Job.Gun)
				{
					List<BaseCharacter> penetrationCharaList = new List<BaseCharacter>();
					List<BaseCharacter> characterList = CharacterManager.GetRange(8, Character.DamagePoint.x-1, Character.DamagePoint.x + Character.GetAttackRange());

					for(int index = 0; index < characterList.Count; index++)
					{
						if(targetMonster != characterList[index])
						{
							penetrationCharaList.Add(characterList[index]);
						}
					}

					// A gun pierces to at most two other characters in range, and
					// IsAttackPenetration is asked before each of them.
					for(int attackCount = 0; attackCount < 2; attackCount++)
					{
						if(Character.IsAttackPenetration())
						{
							if(attackCount < penetrationCharaList.Count)
							{
								penetrationCharaList[attackCount].Damage(Character, Character.GetAttack(penetrationCharaList[attackCount].GetAttribute(), penetrationCharaList[attackCount].GetSkinType()), Character.GetAttribute(), Character.GetEffectName());
							}
							else
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
			}
			else
			{
				// The target was disabled before the hit landed, so the card runs on.
				_changeState = AttackState.Run;
				PlayAnimation(BaseCharacter.Animation.Run, true);
			}
		}
	}
	
	public override void EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
	{
		if(_currentState == AttackState.Attack && _changeState == AttackState.Attack)
		{
			// A target still in range requests Wait and plays its animation at once, since the
			// current state is Attack; an empty range requests Run.
			UpdateTargetMonster(false);
		}
	}
	
	private bool UpdateTargetMonster(bool wait)
	{
		List<BaseCharacter> monsterList = CharacterManager.GetRange(8, Character.DamagePoint.x-1f, Character.DamagePoint.x + Character.GetAttackRange());
		if(0 < monsterList.Count && !wait)
		{
			targetMonster = monsterList[0];
            _changeState = AttackState.Wait;
			if(0 > _attackSpeed)
			{
				_attackSpeed = Character.GetAttackSpeed();
			}
			
			if(AttackState.Attack == _currentState)
			{
				PlayAnimation(BaseCharacter.Animation.Wait, true);
			}
		}
		else if(0 == monsterList.Count)
		{
			targetMonster = null;
			_changeState = AttackState.Run;
		}
		
		return (null != targetMonster);
	}
	
	private void CheckArrivedGoal()
	{
		if(18 < transform.position.x)
		{
			transform.root.BroadcastMessage(MessageID.StageMsg.ArrivedGoal.ToString());
		}
	}
}
