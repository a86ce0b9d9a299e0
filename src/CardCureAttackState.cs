/*
 * A healer attack state that runs its own Run, Cure and Wait sub-states inside the character's
 * Attack state. UpdateImpl plays the animation when the requested sub-state changes, moves right
 * while running, and counts down the interval while waiting with monsters in range. Healing
 * happens on the Spine animation event. It cures the most-damaged curable ally in range
 * ContinuousAttackCount times, then extra allies up to MultipleAttackCount. The end of the cure
 * animation returns it to Wait with a fresh interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCureAttackState : global::AttackState
{
	private enum AttackState
	{
		None,
		Run,
		Cure,
		Wait,
	}
	
	private BaseCharacter _targetCard;
	private AttackState _currentState;
	/// <summary>
	/// Requested sub-state; UpdateImpl copies it to _currentState and plays the matching animation.
	/// </summary>
	private AttackState _changeState = AttackState.Cure;
	
	private float _attackSpeed;
	
	private Vector3 _localPos;
	
	protected override void OnEnableImpl()
	{
		_currentState = AttackState.None;
		_changeState = AttackState.None;
		_targetCard = null;
		
		// A full interval at start means a found target leads to Wait, not an immediate cure.
		_attackSpeed = Character.GetAttackSpeed();
		UpdateTargetCard();
	}
	
	protected override void UpdateImpl()
	{
		if(_currentState != _changeState)
		{
			switch(_changeState)
			{
			case AttackState.Run:
				PlayAnimation(BaseCharacter.Animation.Run, true);
				break;
			case AttackState.Cure:
				PlayAnimation(BaseCharacter.Animation.Attack, false);
				break;
			case AttackState.Wait:
				PlayAnimation(BaseCharacter.Animation.Wait, true);
				break;
			}
			
			_currentState = _changeState;
		}
		
		switch(_changeState)
		{
		case AttackState.Run:
			_localPos = transform.localPosition;
			_localPos.x += Time.deltaTime * Character.GetMoveSpeed();
			transform.localPosition = _localPos;
			
			// Once a monster is in range a target is chosen, which may move the sub-state out of
			// Run.
			if(CheckMonster())
			{
				UpdateTargetCard();
			}
			break;
		case AttackState.Wait:
			if (CheckMonster ())
			{
				_attackSpeed -= Time.deltaTime;
				// Interval expired: a target found now has _attackSpeed below zero and so leads to
				// Cure.
				if (0 > _attackSpeed)
				{
					UpdateTargetCard ();
				}
			}
			else
			{
				_changeState = AttackState.Run;
			}
			break;
		}
	}
		
	public override void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if(_currentState == AttackState.Cure && null != _targetCard)
		{
            if (EnableCardCure(_targetCard))
            {
                _targetCard.Cure(Character, Character.GetCure(), Character.GetEffectName());
                CardCharacter card = (CardCharacter)Character;
                // The first cure shows the effect; the remaining ContinuousAttackCount - 1 cures
                // pass an empty effect name.
                for(int index = 0; index < (card.CardData.ContinuousAttackCount - 1); index++)
                {
                    _targetCard.Cure(Character, Character.GetCure(), string.Empty);
                }
    			
				if(1 < card.CardData.MultipleAttackCount)
				{
					List<BaseCharacter> characterList = CharacterManager.GetCharacterList(4);
		
					// Extra targets must be curable, in range and not the main target, up to
					// MultipleAttackCount - 1 of them.
					int attackCount = card.CardData.MultipleAttackCount - 1;
					for(int index = 0; index < characterList.Count; index++)
					{
						if(_targetCard != characterList[index] && EnableCardCure(characterList[index]) &&
						   Character.GetAttackRange() >= Mathf.Abs((int)(characterList[index].Position.x - Character.Position.x)))
						{
							if(0 >= attackCount)
							{
								break;
							}
				
							characterList[index].Cure(Character, Character.GetCure(), Character.GetEffectName());
							attackCount--;
						}
					}
				}
                // Clearing the target stops a second event in the same animation from curing
                // again.
                _targetCard = null;
            }
            else
            {
                // The target left the curable states, so the healer goes back to running.
                _changeState = AttackState.Run;
            }
		}
	}
	
	public override void EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
	{
		if(_currentState == AttackState.Cure)
		{
            _changeState = AttackState.Wait;
            _attackSpeed = Character.GetAttackSpeed();
			PlayAnimation(BaseCharacter.Animation.Wait, true);
		}
	}
	
	/// <summary>
	/// With no monster in range and no target it runs. With a target it waits while the interval is
	/// positive, otherwise it cures. With monsters in range but nobody to heal it waits.
	/// </summary>
	private bool UpdateTargetCard()
	{
		_targetCard = GetLowHpCharacter();
		if(!CheckMonster() && null == _targetCard)
		{
			_changeState = AttackState.Run;
		}
		else if(null != _targetCard)
		{
			if(0f < _attackSpeed)
			{
		        _changeState = AttackState.Wait;
			}
			else
			{
		        _changeState = AttackState.Cure;
			}
		}
        else
        {
            _changeState = AttackState.Wait;
        }
		
		return (_targetCard != null);
	}

	/// <summary>
	/// Full-HP allies are never picked because missing HP must exceed 0; ties keep the first found.
	/// </summary>
	private BaseCharacter GetLowHpCharacter()
	{
		BaseCharacter targetCharacter = null;
        
		List<BaseCharacter> characterList = CharacterManager.GetCharacterList(4);
		int maxDamage = 0;
		int damage = 0;
		for(int index = 0; index < characterList.Count; index++)
		{
            if(!EnableCardCure(characterList[index]))
                continue;

            if(Character.GetAttackRange() < Mathf.Abs((int)(characterList[index].Position.x - Character.Position.x)))
                continue;
				
			damage = ((CardCharacter)characterList[index]).MaxHp - ((CardCharacter)characterList[index]).Hp;
			if(maxDamage < damage)
			{
				maxDamage = damage;
				targetCharacter = characterList[index];
			}
		}
		
		return targetCharacter;
	}

	private bool EnableCardCure(BaseCharacter checkCharacter)
	{
	    return (checkCharacter.CurrentState == BaseCharacter.State.Wait || checkCharacter.CurrentState == BaseCharacter.State.Run || 
	            checkCharacter.CurrentState == BaseCharacter.State.Attack || checkCharacter.CurrentState == BaseCharacter.State.Knockback ||
	            checkCharacter.CurrentState == BaseCharacter.State.Escape || checkCharacter.CurrentState == BaseCharacter.State.Hit ||
	            BaseCharacter.State.Stun == checkCharacter.CurrentState);
	}

	private bool CheckMonster()
	{
		// Monsters (list 8) from one unit behind the damage point to attack range ahead.
		List<BaseCharacter> monsterList = CharacterManager.GetRange(8, Character.DamagePoint.x-1, Character.DamagePoint.x + Character.GetAttackRange());
		return 0 < monsterList.Count;
	}
}
