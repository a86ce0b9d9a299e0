/*
 * A player-side character built from card data. Assigning CardData adds its state components, with
 * cure variants for healers, and sets the summon cost and the icon controllers. The guts level
 * scales max HP, cost, attack and attack speed. Skill effects store multipliers that GetAttack
 * reads, and entering Die resets them. Damage applies protection and sacrifice rune reductions
 * before subtracting HP and choosing between Die and Knockback. The per-frame update keeps guts-up
 * effects beside the character and counts down the MP drop bonus. CardData must be set before
 * Summon, Guts or Damage, since they all read _cardData.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCharacter : BaseCharacter
{
	protected CardData _cardData;
	protected SkillEffectController _skillEffectController;
	protected ExclamationIconController _exclamationIconController;
	/// <summary>
	/// Base summon cost copied from card data; _cost is rebuilt from it and the guts level.
	/// </summary>
	private int _summonMp;
	private int _cost;
	/// <summary>
	/// True while the TheFairysBlessing bonus lasts; _mpDropBonusCheckTime counts down from
	/// _mpDropBonusTime and ends it at zero.
	/// </summary>
	private bool _IsMpDropBonus;
	private float _mpDropBonusCheckTime;
	
	/// <summary>
	/// Guts level starts at 1 and is capped at CardData.MaxGutsLevel by UpgradeGuts. It feeds max
	/// HP, cost, attack and attack speed.
	/// </summary>
	private int _guts = 1;
	/// <summary>
	/// Skill effect multipliers: 1 means no effect, and ResetSkillEffect puts each back to 1 on
	/// death.
	/// </summary>
	private float _maxHpSkillEffect = 1;

	private float _attackSkillEffect_Spirits = 1;
    //weapon mastery
    private float _attackSkillEffect_Weapon = 1;
    //magic mastery
	private float _attackSkillEffect_Magic = 1;
	/// <summary>
	/// UpgradeGuts reuses entries whose Effect is null before it adds new ones.
	/// </summary>
	private List<GutsUpEffect> _gutsUpEffectList = new List<GutsUpEffect>();
	
	public SlotButton SlotButton
	{
		get;
		set;
	}

	/// <summary>
	/// Length of the MP drop bonus in seconds.
	/// </summary>
	private float _mpDropBonusTime = 30;
    
	
	/// <summary>
	/// Each assignment adds another full set of state, skill effect and icon components to the
	/// GameObject.
	/// </summary>
	public virtual CardData CardData
	{
		get
		{
			return _cardData;
		}
		
		set
		{
			_cardData = value;
			AddState(State.Ready, gameObject.AddComponent<CardReadyState>());
			AddState(State.Wait, gameObject.AddComponent<CardWaitState>());
			AddState(State.Knockback, gameObject.AddComponent<CardKnockbackState>());
			AddState(State.Escape, gameObject.AddComponent<CardEscapeState>());
			AddState(State.Die, gameObject.AddComponent<CardDieState>());

			// Healers get states that cure allies instead of attacking; every other job uses the
			// standard attack and run states.
			switch(_cardData.AttackType)
			{
			case Type_Job.Healer:
				AddState(State.Attack, gameObject.AddComponent<CardCureAttackState>());
				AddState(State.Run, gameObject.AddComponent<CardCureRunState>());
				break;
			default:
				AddState(State.Attack, gameObject.AddComponent<CardAttackState>());
				AddState(State.Run, gameObject.AddComponent<CardRunState>());
				break;
			}
			
			_summonMp = _cardData.SummonMp;
			
			// The fields are set directly rather than through the Guts setter, so MaxHp is not
			// recalculated here.
			_guts = 1;
			
			_cost = _summonMp;
			
		
			_skillEffectController = gameObject.AddComponent<SkillEffectController>();
			_skillEffectController.AttributeType = _cardData.Attribute;
			_skillEffectController.JobType = _cardData.AttackType;
			// Skill icon sits above-right and the exclamation icon above-left (x +0.5 and -0.5, y
			// 2.1), slightly in front.
			_skillEffectController.InitSkillIcon(new Vector3(0.5f, 2.1f, -0.01f));
			
			_exclamationIconController = gameObject.AddComponent<ExclamationIconController>();
			_exclamationIconController.InitIcon(new Vector3(-0.5f, 2.1f, -0.01f));
		}
	}
	
	public int SlotIndex
	{
		get;
		set;
	}
	
	public int Guts
	{
		get
		{
			return _guts;
		}
		
		// Recomputes MaxHp and cost through FormulaManager. While the character is neither dead
		// nor in None, it also heals a third of the new MaxHp, clamped to MaxHp; a MaxHp of 300
		// heals 100.
		set
		{
			_guts = value;
			MaxHp = FormulaManager.GetCardMaxHp(GetCardHp(), _guts, _maxHpSkillEffect);
			_cost = FormulaManager.GetCardCost(_summonMp, _guts);
			
			if(CurrentState != State.Die && CurrentState != State.None)
			{
				Hp += (MaxHp / 3);
				if(MaxHp < Hp) Hp = MaxHp;
			}
		}
	}
	
	public int Cost
	{
		get
		{
			return _cost;
		}
	}

	public override Vector3 DamagePoint
	{
		// Half a unit ahead of the character in its facing direction: x - 0.5 when FlipX, else x +
		// 0.5. Reading it also refreshes the cached _damagePoint that UpdateImpl uses.
		get
		{
			_damagePoint = transform.position;
			
			if(FlipX)
			{
				_damagePoint.x -= 0.5f;
			}
			else
			{
				_damagePoint.x += 0.5f;
			}
			
			return _damagePoint;
		}
	}
	
	protected override void StartImpl(){}
	protected override void OnEnableImpl(){}
	protected override void OnDisableImpl(){}
	
	protected override void UpdateImpl()
	{
		if(null != Temp_Range)
		{
			// Uses the _damagePoint cached by the last DamagePoint read, not a fresh position.
			Temp_Range.transform.position = _damagePoint;
		}
		
		for(int index = 0; index < _gutsUpEffectList.Count; index++)
		{
			if(null != _gutsUpEffectList[index].Effect)
			{
				// Keeps each live guts-up effect just left of and in front of the character as it
				// moves.
				_gutsUpEffectList[index].Effect.position = new Vector3(transform.position.x - .1f, transform.position.y, transform.position.z - .01f);
			}
		}
		
		if(_IsMpDropBonus == true)
		{
			//CheckTime
			_mpDropBonusCheckTime -= Time.deltaTime;
			if(_mpDropBonusCheckTime <= 0)
			{
				_IsMpDropBonus = false;
			}
		}
	}
	
	/// <summary>
	/// Escape heals, Ready resets cost to the plain summon MP, and Die clears all skill effects.
	/// </summary>
	protected override void ChangeStateImpl(State state)
	{
		switch(state)
		{
		case State.Escape:
			EscapeHealing();
			break;
		case State.Ready:
			_cost = _summonMp;
			break;
		case State.Die:
			ResetSkillEffect();
			break;
		}
	}
	
	public void EscapeHealing()
	{
		// Does nothing at full HP. Otherwise it heals 2% of MaxHp, or MaxHp * 0.02 * r * 20 with
		// Recovery rune value r. MaxHp 500 gives 10, or 20 when r is 0.1; the result is clamped to
		// MaxHp.
		if(MaxHp == Hp)
		{
			return;
		}

        float runValue = _cardData.GetRuneValue(Type_RuneSkill.Recovery);
        int escapeHealing = 0;
        if(runValue > 0)
        {
        	escapeHealing = (int)(MaxHp * 0.02f * runValue * 20);

        }
        else
        {
			escapeHealing = (int)(MaxHp * 0.02f);
        }
		
		Hp += escapeHealing;
		if(MaxHp < Hp) Hp = MaxHp;
		ShowDamgeLabel(escapeHealing, false, false, true);
	}
	
	public void UpgradeGuts(int value = 1)
	{
		// Within the cap, the new level goes through the Guts setter (HP, cost, heal) and a
		// guts-up effect spawns. Past the cap it is clamped without the setter. From 4 with max 5,
		// adding 3 gives 5, and MaxHp and cost are not recomputed.
		_guts += value;
		if(_cardData.MaxGutsLevel >= _guts)
		{
			// Reassigning the same value exists only to trigger the setter's side effects.
			Guts = _guts;

			GutsUpEffect gutsUpEffect = null;
			for(int index = 0; index < _gutsUpEffectList.Count; index++)
			{
				if(null == _gutsUpEffectList[index].Effect)
				{
					gutsUpEffect = _gutsUpEffectList[index];
					break;
				}
			}
			
			if(gutsUpEffect == null)
			{
				gutsUpEffect = new GutsUpEffect();
				_gutsUpEffectList.Add(gutsUpEffect);
			}

			gutsUpEffect.Effect = ResourceManager.Instance.Spawn(ResourceType.GameObjectPool.GutsUpEffect, "effect_097");
			gutsUpEffect.Effect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
		}
		else
		{
			_guts = _cardData.MaxGutsLevel;
		}
	}

	private int GetCardHp()
	{
		return _cardData.Hp;
	}
	
	private class GutsUpEffect
	{
		public Transform Effect
		{
			get;
			set;
		}
	}
	
	/// <summary>
	/// Resets to a level-1 card at full base HP, facing right, and starts running.
	/// </summary>
	public void Summon()
	{
		_guts = 1;
		
		_cost = FormulaManager.GetCardCost(_summonMp, _guts);
		Hp = GetCardHp();
		MaxHp = Hp;
		FlipX = false;
		
		ChangeState(State.Run, true);
	}

	public override void PlayAnimation(Animation animation, bool loop)
	{
		// Maps the enum value to its name for the string overload.
		PlayAnimation(animation.ToString(), loop);
	}

	public override void AddAnimation(Animation animation, bool loop)
	{
		AddAnimation(animation.ToString(), loop);
	}
	


	/// <summary>
	/// Adds the heal clamped to MaxHp, shows a heal label, and plays the effect 0.4 above the
	/// effect point, slightly in front.
	/// </summary>
	public override void Cure(BaseCharacter helper, int value, string effectName)
	{
		  Hp += value;
          if (MaxHp < Hp)
                        Hp = MaxHp;
          ShowDamgeLabel(value, false, false, true);
		
		Vector3 damgeEffectPoint = EffectPoint;
		damgeEffectPoint.z -= 0.05f;
		damgeEffectPoint.y += 0.4f;
		ShowDamgeEffect(effectName, damgeEffectPoint);
	}
	
	public override void Damage(BaseCharacter attacker, int attackPoint, Type_Attribute attackerAttribute, string effectName)
	{
		// Hits are ignored once HP reaches 0.
		if(Hp <= 0)
			return;

        // Half the matching protection rune value is cut first, then each sacrifice value in turn,
        // each from the already reduced damage. 100 Fire damage with FireProtection 0.4 becomes
        // 80, and a sacrifice value of 0.25 brings it to 60.
        float ProtectEffect = 0;
        switch (attackerAttribute)
        {
            case Type_Attribute.Fire:
                ProtectEffect = _cardData.GetRuneValue(Type_RuneSkill.FireProtection);
                break;

            case Type_Attribute.Water:
                ProtectEffect = _cardData.GetRuneValue(Type_RuneSkill.WaterProtection);
                break;

            case Type_Attribute.Wind:
                ProtectEffect = _cardData.GetRuneValue(Type_RuneSkill.WindProtection);
                break;

            case Type_Attribute.Light:
                ProtectEffect = _cardData.GetRuneValue(Type_RuneSkill.LightProtection);
                break;

            case Type_Attribute.Dark:
                ProtectEffect = _cardData.GetRuneValue(Type_RuneSkill.DarkProtection);
                break;

            default:
                break;
        }

        if (ProtectEffect > 0)
        {
            ProtectEffect /= 2;
            attackPoint -= (int)((float)attackPoint * ProtectEffect);
        }

        List<float> sacrificeRuneEffecList = CharacterManager.GetSacrificeRuneEffectValue(Position.x);
        if(null != sacrificeRuneEffecList)
        {
        	for(int index = 0; index < sacrificeRuneEffecList.Count; index++)
            {
             	attackPoint -= (int)((float)attackPoint * sacrificeRuneEffecList[index]);
            }
        }

		// The third label flag is true when this card's correction against the attacker's
		// attribute is under 100.
		ShowDamgeLabel(attackPoint, false, 100 > _cardData.AttributeCorrection[(int)attackerAttribute], false);
		Vector3 damgeEffectPoint = EffectPoint;
		damgeEffectPoint.z -= 0.05f;
		// Jitters the effect by up to ±0.2 in x and y, raised 0.7.
		damgeEffectPoint.x += (Random.Range(0, 0.4f) - 0.2f);
		damgeEffectPoint.y += (Random.Range(0, 0.4f) - 0.2f) + 0.7f;
		ShowDamgeEffect(effectName, damgeEffectPoint);
		 
        Hp -= attackPoint;
                
		if(0 >= Hp)
		{
			Hp = 0;
			ChangeState(State.Die);
		}
		else
		{
			// Knockback when a single hit exceeds half MaxHp scaled by Toughness percent; MaxHp
			// 400 with Toughness 50 gives a threshold of 100.
			float knockBackP = (MaxHp / 2f) * (_cardData.Toughness / 100f);
			
			if(knockBackP < attackPoint)
			{
				ChangeState(State.Knockback);
			}
		}
		
		BlinkPlay();
	}

	public override int GetCure()
	{
		// Only healers return a value, Attack divided by FormulaManager's random value; other jobs
		// return 0.
		int value = 0;
		switch(_cardData.AttackType)
        {
	        case Type_Job.Healer:
		        float POAttPower = _cardData.Attack;
				float attackValue = POAttPower / FormulaManager.GetAttackRandomValue();
    			
    			value = (int)attackValue;
				break;
			}
		return value;
	}	
	
	public override int GetAttack(Type_Attribute targetAttribute, Type_MonsterSkin targetSkinType)
	{
		// The result is Attack * guts factor * (AttributeCorrection/100 + elemental rune value) *
		// skill multipliers / random value. Guts 3 gives a guts factor of 1.2. Non-healers also
		// apply weapon mastery and the skin damage rate for the target's skin. A job amplifier for
		// the stage multiplies the final value, which is truncated to int.
		float result = 0f;
		
		if(_cardData.AttackType == Type_Job.Healer)
		{
			float POAttPower = _cardData.Attack;
			
			float gutsValue = (_guts - 1f) / 10f + 1f;
			float lvValue = 1f;

			//アビリティ属性値
			float attributeValue = _cardData.AttributeCorrection[(int)targetAttribute] / 100f;
			float addAttributeValue = 0f;
			switch(targetAttribute)
			{
				case Type_Attribute.Fire :
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Fire);
					break;
				case Type_Attribute.Water:
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Water);
					break;
				case Type_Attribute.Wind :
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Wind);
					break;
				case Type_Attribute.Light:
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Light);
					break;
				case Type_Attribute.Dark :
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Dark);
					break;
			}
			attributeValue += addAttributeValue;
			
			float bonusValue = _attackSkillEffect_Spirits;
			
			//magic mastery
			float _attackSkillMagicValue = _attackSkillEffect_Magic;
			
			
			float randomValue = FormulaManager.GetAttackRandomValue();
			result = POAttPower *					//攻撃力 
					(gutsValue * lvValue * attributeValue * bonusValue * _attackSkillMagicValue) / 
					randomValue;					//乱数
			
			float berserker = _cardData.GetRuneValue(Type_RuneSkill.Berserker);
			float berserkerBonus = 0f;
		    if(0f < berserker)
			{
                // Grows with missing HP: result * missing fraction * b² * 8. At half HP with b
                // 0.25 this adds result * 0.5 * 0.0625 * 8, a quarter of result.
                berserkerBonus = result*(1f-((float)Hp/(float)MaxHp))*berserker*berserker*8;
			}

			result += berserkerBonus;
		}
		else
		{
		    float POAttPower = _cardData.Attack;
			
			float gutsValue = (_guts - 1f) / 10f + 1f;
			float lvValue = 1f;
			
			//アビリティ属性値
			float attributeValue = _cardData.AttributeCorrection[(int)targetAttribute] / 100f;
			float addAttributeValue = 0f;
			
			switch(targetAttribute)
			{
				case Type_Attribute.Fire :
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Fire);
					break;
				case Type_Attribute.Water:
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Water);
					break;
				case Type_Attribute.Wind :
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Wind);
					break;
				case Type_Attribute.Light:
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Light);
					break;
				case Type_Attribute.Dark :
					addAttributeValue = _cardData.GetRuneValue(Type_RuneSkill.Dark);
					break;
			}
			attributeValue += addAttributeValue;
			
		    float bonusValue = _attackSkillEffect_Spirits;
			
			//magic mastery
			float _attackSkillMagicValue = _attackSkillEffect_Magic;
			
		    //weapon mastery
		    float _attackSkillWeaponValue = _attackSkillEffect_Weapon;
			float attributeDecline = 1f;
			// Skin rates are looked up by job and read as percents; with no data the skin factor
			// stays 1.
			SkinDamageRateData skinData = LocalDataManager.Instance.TryGetData<SkinDamageRateData>(LocalDataManager.Type.SkinDamageRate, (int)_cardData.AttackType);
			if(null != skinData)
			{
				attributeDecline = skinData.SkinDamageRate[(int)targetSkinType];
				attributeDecline /= 100f;
			}

			float randomValue = FormulaManager.GetAttackRandomValue();
			result = POAttPower *					//攻撃力
					(gutsValue * lvValue * attributeValue * bonusValue * _attackSkillMagicValue * _attackSkillWeaponValue * attributeDecline) / 
					randomValue;					//乱数
			
			
			if(_cardData.AttackType == Type_Job.Bow)
			{
				float conc = _cardData.GetRuneValue(Type_RuneSkill.Concentration);
				if(0 < conc)
				{
					// The rune value is a fraction: 0.3 becomes a 30% chance of adding half the
					// damage again.
					conc = conc * 100;
					
					if(conc >= Random.Range(0, 100f))
					{
						result += (result * 0.5f);
					}
				}
			}

			float berserker = _cardData.GetRuneValue(Type_RuneSkill.Berserker);
			float berserkerBonus = 0f;
		    if(0f < berserker)
			{
                berserkerBonus = result*(1f-((float)Hp/(float)MaxHp))*berserker*berserker*8;
			}

			result += berserkerBonus;
		}

		float Temp_Amplifier = 1;
		// Jobs without an entry leave the result unchanged.
		if(StageInfoManager.Instance.WeaponTypeAmplifier.TryGetValue(_cardData.AttackType, out Temp_Amplifier) == true)
		{
			result *= Temp_Amplifier;
		}

		return (int)result;
	}
	
	public override bool IsAttackPenetration()
	{
		// Only guns can pierce, with a chance of the Penetration rune value times 100 percent.
		bool isAttackPenetration = false;
		if(_cardData.AttackType == Type_Job.Gun)
		{
			float penetration = _cardData.GetRuneValue(Type_RuneSkill.Penetration);
			if(0 < penetration)
			{
				penetration = penetration * 100;
				
				if(penetration >= Random.Range(0, 100f))
				{
					isAttackPenetration = true;
				}
			}
			
		}
		
		return isAttackPenetration;
	}
	
	public override Type_Attribute GetAttribute()
	{
		return _cardData.Attribute;
	}
	
	public override Type_Job GetJob()
	{
		return _cardData.AttackType;
	}
	
	public override string GetEffectName()
	{
		return _cardData.EffectName;
	}
	
	public override float GetMoveSpeed()
	{
		return _cardData.MoveSpeed;
	}
	
	public override float GetAttackRange()
	{
		return _cardData.AttackRange;
	}
	
	public override float GetAttackSpeed()
	{
		float speed = _cardData.AttackSpeed;
		// Shortens the interval by 1% per guts level above 1; speed 2.0 at guts 6 gives 2.0 - 0.1
		// = 1.9.
		float addSpeed = ((float)(_guts - 1f)) * 0.01f;
		if(10 < addSpeed)
		{
			addSpeed = 10;
		}
		
		speed -= speed * addSpeed;
		
		return speed;
	}
	
	private void ApplySkillEffect(SkillEffectInfo skilleffectInfo)
	{
		// SoulDriver raises guts by Value1 and refreshes the slot button. Other cases store Value1
		// as a multiplier, replacing any earlier value instead of stacking.
		switch(skilleffectInfo.SkillEffectType)
		{
		case Type_SkillEffect.SoulDriver:
			UpgradeGuts((int)skilleffectInfo.Value1);
			if(null != SlotButton)
			{
				SlotButton.UpdateGustAndCost(true);
			}
			break;
			
		case Type_SkillEffect.TheFairysBlessing:
			_IsMpDropBonus = true;
			_mpDropBonusCheckTime = _mpDropBonusTime;
			break;
			
		case Type_SkillEffect.TheGraceOfSpirits:
			_maxHpSkillEffect = skilleffectInfo.Value1;
			// MaxHp is recomputed only when Count is 1; Value2 heals either way, clamped to MaxHp.
			if(skilleffectInfo.Count == 1)
			{
				MaxHp = FormulaManager.GetCardMaxHp(GetCardHp(), _guts, _maxHpSkillEffect);
			}
			Hp += (int)skilleffectInfo.Value2;
			if(MaxHp < Hp) Hp = MaxHp;
			
			break;
			
		case Type_SkillEffect.TheWindOfSpirits_Fire:
		case Type_SkillEffect.TheWindOfSpirits_Water:
		case Type_SkillEffect.TheWindOfSpirits_Wind:
		case Type_SkillEffect.TheWindOfSpirits_Light:
		case Type_SkillEffect.TheWindOfSpirits_Dark:
			_attackSkillEffect_Spirits = skilleffectInfo.Value1;			
			break;
		       	
        case Type_SkillEffect.WeaponMastery_Stab:
        case Type_SkillEffect.WeaponMastery_Strike:
        case Type_SkillEffect.WeaponMastery_Slash:
            _attackSkillEffect_Weapon = skilleffectInfo.Value1;
            break;
      
		case Type_SkillEffect.MagicMastery:
			_attackSkillEffect_Magic = skilleffectInfo.Value1;
			break;
		}
	}
	
	private void ResetSkillEffect()
	{
		// Also clears the MP drop bonus and the skill icons through the controller.
		_attackSkillEffect_Spirits = 1;
        _attackSkillEffect_Weapon = 1;
		_attackSkillEffect_Magic = 1;
		_maxHpSkillEffect = 1;
		_IsMpDropBonus = false;
		_skillEffectController.ResetSkill();
	}
	
	private void ContinueStage()
	{
		// Restores level-1 guts, base HP and facing like Summon, but sets cost directly and
		// changes no state.
		_guts = 1;
		
		_cost = _summonMp;
		Hp = GetCardHp();
		MaxHp = Hp;
		FlipX = false;
		
	}
}
