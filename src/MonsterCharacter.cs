/*
 * Holds a monster's data and combat numbers. Assigning MonsterData registers the six monster state
 * components, scales HP for the stage difficulty and prepares the skill-effect controller. Damage
 * lowers HP and may switch to Die or Knockback, and GetAttack applies the same difficulty bonus to
 * outgoing damage. MonsterDied and MonsterRemoved answer character-wide notifications and act only
 * for this monster. MonsterRemoved returns the HP bar to its pool and clears drops, effects and
 * state, so the object can be used again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MonsterCharacter : BaseCharacter
{
	public Type_StageDifficultyLevelIndex StageDifficultyLevelIndex = Type_StageDifficultyLevelIndex.Easy;

	MonsterData _monsterData;

	SkillEffectController _skillEffectController = null;
	float _attackDecrease = 1.0f;

	// 몬스터의 체력바
	Transform _monsterHpBar = null;

	public MonsterData MonsterData
	{
		get { return _monsterData; }
		// ResetState runs before the new data is stored. Each state component is found by its type
		// name, and an existing one is reused before a new one is added.
		set 
		{
			ResetState ();
			_monsterData = value;

			Dictionary<State, string> stateProperty = new Dictionary<State, string>();
			stateProperty.Add(BaseCharacter.State.Wait, "MonsterWaitState");
			stateProperty.Add(BaseCharacter.State.Run, "MonsterRunState");
			stateProperty.Add(BaseCharacter.State.Attack, "MonsterAttackState");
			stateProperty.Add(BaseCharacter.State.Knockback, "MonsterKnockbackState");
			stateProperty.Add(BaseCharacter.State.Die, "MonsterDieState");
			stateProperty.Add(BaseCharacter.State.Stun, "MonsterStunState");
		
			foreach (KeyValuePair<State, string> pair in stateProperty)
			{
				BaseState state = null;
				state = gameObject.GetComponent(pair.Value) as BaseState;

				if (null == state)
					state = gameObject.AddComponent(pair.Value) as BaseState;

				AddState(pair.Key, state);
			}

			// 스테이트의 난이도에 따른 몬스터 체력
			Hp = _monsterData.Hp;
			// Difficulty is read only here, so StageDifficultyLevelIndex must be set before
			// MonsterData is assigned. Easy keeps the base value, and Hard turns 500 into 2000.
			switch (StageDifficultyLevelIndex) 
			{
			case Type_StageDifficultyLevelIndex.Normal:
				Hp *= (int)BonusPerStageLevel.Normal;
				break;
			case Type_StageDifficultyLevelIndex.Hard:
				Hp *= (int)BonusPerStageLevel.Hard;
				break;
			case Type_StageDifficultyLevelIndex.VeryHard:
				Hp *= (int)BonusPerStageLevel.VeryHard;
				break;
			}

			// MaxHp takes the scaled value, which the knockback threshold in Damage depends on.
			MaxHp = Hp;

			Boss = false;

			// An existing controller component is reused, and one is added only when missing.
			_skillEffectController = gameObject.GetComponent<SkillEffectController> ();
			if (null == _skillEffectController)
				_skillEffectController = gameObject.AddComponent<SkillEffectController> ();
			// The skill icon sits 0.25 to the right, at 80 percent of the monster's height, and
			// slightly forward in z.
			_skillEffectController.InitSkillIcon (new Vector3 (0.25f, Height * 0.8f, -0.01f));
		} 
	}

	public int DropMp
	{ 
		get { return _monsterData.DropMp; }
	}

	public int DropGold
	{
		get;
		set;
	}

	public int DropGuildStuff
	{
		get;
		set;
	}

	public int DropMonster
	{
		get;
		set;
	}

	public int DropMonsterClass
	{
		get;
		set;
	}

	public Type_Attribute DropMonsterAttribute
	{
		get;
		set;
	}


	public int DropRune
	{
		get;
		set;
	}

	public int DropUpgrade
	{
		get;
		set;
	}

	public bool Boss
	{
		get;
		set;
	}

	public override Vector3 EffectPoint
	{
		get 
		{ 
			_effectPoint = transform.position;

			if (_effectBone != null)
			{
				// Bone offsets are in skeleton space, so they are multiplied by the local scale to
				// match the monster's size.
				_effectPoint.x += _effectBone.worldX * transform.localScale.x;
				_effectPoint.y += _effectBone.worldY * transform.localScale.y;
			}

			return _effectPoint; 
		}
	}

	/// <summary>
	/// Bone named effectpoint, looked up on each enable. If the skeleton has none it stays null,
	/// and EffectPoint is then just the transform's position.
	/// </summary>
	Spine.Bone _effectBone;
	protected override void OnEnableImpl()
	{
		CreateBlink ();
		_updateStop = false;

		_effectBone = _skeletonAnimation.skeleton.FindBone("effectpoint");
	}

	protected override void UpdateImpl()
	{
		if (null != Temp_Range)
		{
			// Puts the range marker at the far edge of the attack range, which is the same left
			// bound used when looking for targets.
			Temp_Range.transform.position = new Vector3 ( _damagePoint.x - GetAttackRange (), _damagePoint.y, _damagePoint.z);
		}
	}


	// Broadcast Delegate===============================================================

	public void MonsterRemoved(BaseCharacter character)
	{
		// Any removed character is passed in, so the cleanup runs only when the argument is this
		// monster.
		if (this == character)
		{
			if (null != _monsterHpBar)
			{
				PathologicalGames.PoolManager.Pools[MonsterHpBar.ObjectPoolName.MonsterHpBar.ToString()].Despawn(_monsterHpBar);
				_monsterHpBar = null;
			}

			// 몬스터의 사라지는 경우, 미니맵의 정보도 삭제
			CharacterManager.StageMinimap.RemoveMinimapUnit(this.transform);

			_updateStop = false;

			DropGold = 0;
			DropGuildStuff = 0;
			DropMonster = 0;
			DropRune = 0;
			DropUpgrade = 0;

			DamageCount = 0;

			ResetSkillEffect();

			ResetState ();
		}
	}

	void MonsterDied(BaseCharacter monster)
	{
		if (this == monster)
		{
			_updateStop = false;

			// 몬스터가 죽는 순간 이펙트 추가	
			Vector3 effectPoint = EffectPoint;
			effectPoint.z -= 0.05f;
			// The effect is drawn in front of the monster and 0.96 below its effect point.
			effectPoint.y -= 0.96f;
			
			ShowDamgeEffect (BaseCharacter.Effect.effect_098.ToString(), effectPoint);
		}
	}

	// Public Method====================================================================

	public override void PlayAnimation (Animation animation, bool loop)
	{
		PlayAnimation(animation.ToString(), loop);
	}

	// 데미지 입을 시 처리
	public override void Damage(BaseCharacter attacker, int attackPoint, Type_Attribute attackerAttribute, string effectName)
	{
		// A monster already at zero HP ignores later hits, so no label, effect or second Die
		// follows.
		if (Hp <= 0)
			return;

		// The third flag is true when the monster's correction for the attacker's attribute is
		// below 100.
		ShowDamgeLabel(attackPoint, true, 100 > _monsterData.AttributeCorrection[(int)attackerAttribute], false);

		Vector3 effectPoint = EffectPoint;
		effectPoint.z -= 0.05f;
		// Spreads each hit effect by up to 0.2 in x and y around the effect point.
		effectPoint.x += UnityEngine.Random.Range (0.0f, 0.4f) - 0.2f;
		effectPoint.y += UnityEngine.Random.Range (0.0f, 0.4f) - 0.2f;

		ShowDamgeEffect (effectName, effectPoint);

		Hp -= attackPoint;

		if (Hp <= 0)
		{
			Hp = 0;
			ChangeState (BaseCharacter.State.Die, false);
		}
		else
		{	
			// 쓰러짐 체크
			float toughness = MaxHp / 2.0f * (_monsterData.Toughness / 100.0f);
			// With MaxHp 1000 and Toughness 40, the threshold is 200, so a hit of 201 or more
			// knocks the monster back.
			if (attackPoint > toughness && CurrentState != BaseCharacter.State.Stun)	// 스턴 중에는 쓰러지지 않음
			{
				ChangeState (BaseCharacter.State.Knockback, false);
			}
		}
		
		// The blink also plays on the fatal hit.
		BlinkPlay ();
	}

	public override int GetAttack(Type_Attribute targetAttribute, Type_MonsterSkin targetSkinType)
	{
		// Difficulty scaling here matches the HP bonus, but it is read on every call.
		float attack = (float)_monsterData.Attack;

		switch(StageDifficultyLevelIndex) 
		{
		case Type_StageDifficultyLevelIndex.Normal:
			attack *= (float)BonusPerStageLevel.Normal;
			break;
		case Type_StageDifficultyLevelIndex.Hard:
			attack *= (float)BonusPerStageLevel.Hard;
			break;
		case Type_StageDifficultyLevelIndex.VeryHard:
			attack *= (float)BonusPerStageLevel.VeryHard;
			break;
		}
		// 몬스터의 데미지는 몬스터의 속성 상성을 반영한다.

		// 속성
		float attributeCorrection = (float)_monsterData.AttributeCorrection[(int)targetAttribute] / 100;

		// 약화
		float attackDecrease = _attackDecrease;

		// 랜덤
		float attackRandomValue = FormulaManager.GetAttackRandomValue();

		//최종공식
		//몬스터 공격력 = (공격력×속성상성×약화)/랜덤
		float result = (attack * attributeCorrection * attackDecrease) / attackRandomValue;

		return (int)result;
	}

	public IEnumerator UpdateSizeMarkPosition()
	{
		// Waits one frame and then places the mark from EffectPoint as it is on that frame.
		yield return null;

		if (MonsterData.SizeType != Type_MonsterSize.Small)
		{
			Transform sizeTransform = transform.FindChild("Size");
			if (null != sizeTransform)
			{
				sizeTransform.position = new Vector3(EffectPoint.x - 0.3f, EffectPoint.y + 1.1f, 0.0f);
				// After the world x and y are set, the local z is forced to -0.01 so the mark
				// draws just in front.
				sizeTransform.localPosition = new Vector3(sizeTransform.localPosition.x, sizeTransform.localPosition.y, -0.01f);
			}
		}
	}

	public override Type_Attribute GetAttribute()
	{
		return _monsterData.Attribute;
	}

	public override string GetEffectName()
	{
		return _monsterData.EffectName;
	}

	public override Type_MonsterSkin GetSkinType()
	{
		return _monsterData.SkinType;
	}

	public override float GetMoveSpeed()
	{
		return _monsterData.MoveSpeed;
	}

	public override float GetAttackRange()
	{
		return _monsterData.AttackRange;
	}

	public override float GetAttackSpeed()
	{
		return _monsterData.AttackSpeed;
	}

	void ApplySkillEffect(SkillEffectInfo skilleffectInfo)
	{
		switch (skilleffectInfo.SkillEffectType) 
		{
		case Type_SkillEffect.CurseOfMisfortune:
			ChangeState(BaseCharacter.State.Stun, false);
			break;
		case Type_SkillEffect.WeaponBreak:
			// Value1 replaces the multiplier used in GetAttack until ResetSkillEffect sets it back
			// to 1.
			_attackDecrease = skilleffectInfo.Value1;
			break;
		}
	}

	public void StopSKillEffect(Type_SkillEffect skillEffect)
	{
		switch (skillEffect) 
		{
		case Type_SkillEffect.CurseOfMisfortune:
			// Ending the curse sends the monster back to Run, whatever state it was in before the
			// stun.
			ChangeState(BaseCharacter.State.Run, false);
			break;
		}
	}
	
	void ResetSkillEffect()
	{
		_attackDecrease = 1.0f;
		_skillEffectController.ResetSkill ();
	}		

	#region Function to Create GameObject

	// MonsterHpBar 컴포넌트를 가진 오브젝트를 생성
	public void CreateHpBar()
	{
		// At most one bar is taken from the pool, and MonsterRemoved gives it back.
		if (null == _monsterHpBar)
		{
			_monsterHpBar = PathologicalGames.PoolManager.Pools[MonsterHpBar.ObjectPoolName.MonsterHpBar.ToString()].Spawn (MonsterHpBar.ObjectName.MonsterHpBar.ToString());

			if (null != _monsterHpBar)
				_monsterHpBar.GetComponent<MonsterHpBar> ().SetMonster (this);
		}
	}

	#endregion

	/// <summary>
	/// Multipliers applied to HP as ints and to attack as floats. Eesy is never referenced, so Easy
	/// uses the base values.
	/// </summary>
	private enum BonusPerStageLevel
	{
		Eesy = 1,
		Normal = 2, 
		Hard = 4,
		VeryHard = 8,
	}
}
