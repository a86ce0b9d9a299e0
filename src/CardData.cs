/*
 * Holds one card's table stats together with its per-user progress (level, ultimate count,
 * equipped rune ids) and combines them into effective combat values. Getters such as Hp, Attack,
 * MoveSpeed, AttackSpeed and Toughness mix base values with the first equipped rune of the
 * matching skill, resolved through UserManager, and with guild facility rates, handing both to
 * FormulaManager where a formula is needed. SetJson fills the table fields and ends by setting
 * UltimateCount to 0, which sizes the rune slot list. GetJsonData writes the fields back, some
 * through rune-adjusted getters, and Copy yields a clone with its own correction array and fresh
 * zero-filled rune slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CardData : BaseData
{
	public CardData() { }
	/// <summary>
	/// Starts at 1 and SetJson resets it to 1; Hp and Attack are computed at this level.
	/// </summary>
	int _level = 1;
	public int Level
	{
		get { return _level; }
		set { _level = value; }
	}

	public ulong PetId { get; set; }

	int _ultimateCount = 0;
	/// <summary>
	/// Setting the count also pads the rune id list with 0 ids until it holds MaxRuneSlot entries,
	/// which FormulaManager derives from class and this count; the list is never shortened here, so
	/// lowering the count keeps the extra slots.
	/// </summary>
	public int UltimateCount
	{
		get { return _ultimateCount; }
		set
		{
			_ultimateCount = value;

			// 꼭 있어야함
			while(this.MaxRuneSlot > this._runeIdList.Count)
				this._runeIdList.Add(0uL);
		}
	}

	public int MaxGutsLevel
	{
		get { return 30; }
	}

	public override bool Lock
	{
		// Lock state lives in PlayerPrefs, not in this object, under a key made of the card Index,
		// "_Lock_" and the current user id, so each user has a separate flag per card; 1 means
		// locked, and a missing key reads as 0, unlocked.
		get { return (PlayerPrefs.GetInt(string.Format("{0}_Lock_{1}", this.Index, UserManager.Instance.UserId)) == 1); }
		set { PlayerPrefs.SetInt(string.Format("{0}_Lock_{1}", this.Index, UserManager.Instance.UserId), value ? 1 : 0); }
	}
	
	public string Name { get; set; }
	public int Class { get; set; }

	/// <summary>
	/// 속성 분류하기
	/// </summary>
	public Type_Attribute Attribute { get; set; }
	public string AttributeStr
	{
		get { return Attribute.ToString(); }
		// Enum.Parse throws when the string is not a Type_Attribute name, so SetJson stops on an
		// unknown attribute; the other *Str setters behave the same for their enums.
		set { Attribute = (Type_Attribute)System.Enum.Parse(typeof(Type_Attribute), value); }
	}

	// 공격타입
	public Type_Job AttackType { get; set; }
	public string AttackTypeStr
	{
		get { return AttackType.ToString(); }
		set { AttackType = (Type_Job)System.Enum.Parse(typeof(Type_Job), value); }
	}

	/// <summary>
	/// Computed by FormulaManager from class and ultimate count, so it changes whenever
	/// UltimateCount does.
	/// </summary>
	public int MaxLevel { get { return FormulaManager.GetCardMaxLevel(this.Class, this.UltimateCount); } }

	int _defaultBonusMp = 0;
	/// <summary>
	/// 레벨업 시 증가하는 밉.
	/// </summary>
	public int DefaultBonusMp
	{
		get { return _defaultBonusMp; }
		set { _defaultBonusMp = value; }
	}
	public int BonusMp
	{
		// The getter ignores the stored default and asks FormulaManager by class and ultimate
		// count; the setter writes the same field as DefaultBonusMp, so a value set here reads
		// back only through DefaultBonusMp.
		get { return FormulaManager.GetCardBonusMp(this.Class, this.UltimateCount); }
		set { _defaultBonusMp = value; }
	}

	/// <summary>
	/// 성장방식 > 낮음, 보통, 높음으로 구별한다.
	/// </summary>
	public Type_Growth GrowthType { get; set; }
	public string GrowthTypeStr
	{
		get { return GrowthType.ToString(); }
		set { GrowthType = (Type_Growth)System.Enum.Parse(typeof(Type_Growth), value); }
	}

	/// <summary>
	/// 다중공격 횟수
	/// </summary>
	public int MultipleAttackCount { get; set; }

	/// <summary>
	/// 연속공격 횟수
	/// </summary>
	public int ContinuousAttackCount { get; set; }

	/// <summary>
	/// 기본HP
	/// </summary>
	public int _defaultHp = 0 ;
	public int DefaultHp
	{
		get { return _defaultHp; }
		set { _defaultHp = value; }
	}
	public int Hp
	{
		get
		{
			// Uses the current Level; call GetHp directly for another level.
			return this.GetHp(this.Level);
		}
	}

	/// <summary>
	/// 기본 공격력.
	/// </summary>
	public int _defaultAttack = 0;
	public int DefaultAttack
	{
		get { return _defaultAttack; }
		set { _defaultAttack = value; }
	}
	public int Attack
	{
		get
		{
			return this.GetAttack(this.Level);
		}
	}

	/// <summary>
	/// 이동속도(초당 100이면 1초당 1m를 이동.)
	/// </summary>
	private float _moveSpeed { get; set; }
	public float MoveSpeed
	{
		get
		{
			// The setter stored the table value divided by 100, so a "spe" of 150 gives 1.5; a
			// Speed rune with PowerRate 0.2 then makes this 1.5 * 1.2 = 1.8.
			float normalspeed = this._moveSpeed;
			float runeValue = 1.0f + GetRuneValue(Type_RuneSkill.Speed);

			return (normalspeed * runeValue);
		}
		set { this._moveSpeed = (float)value / 100.0f;}
	}

	/// <summary>
	/// 공격속도(초당 공격횟수)
	/// </summary>
	float _attackSpeed { get; set; }
	public float AttackSpeed
	{
		get
		{
			// 기본 공격 가속.
			float fBonus = _attackSpeed - (_attackSpeed * GetRuneValue(Type_RuneSkill.Time));
			// A Time rune shortens the base value by its rate and the result is cut, not rounded,
			// to one decimal: base 1.5 with rate 0.2 gives 1.5 - 0.3 = 1.2, and 1.37 with no rune
			// gives 13.7 -> 13 -> 1.3.
			float accspeed = ((int)(fBonus * 10.0f)) / 10.0f;

			return accspeed;
		}
		set { this._attackSpeed = value;}
	}

	/// <summary>
	/// 최대사정거리
	/// </summary>
	float _attackRange = 0;
	public float AttackRange
	{
		get { return _attackRange; }
		// Stored as the table value divided by 100 and returned as is, with no rune adjustment.
		set { this._attackRange = (float)value / 100.0f; }
	}

	/// <summary>
	/// 강인도(받는 데미지에서 할감됨.)
	/// </summary>
	float _toughness = 0;
	public int Toughness
	{
		// Scaled up by a Strong rune and truncated: 10 with rate 0.25 gives 12.5 -> 12.
		get { return (int)(_toughness * (1.0f + GetRuneValue(Type_RuneSkill.Strong)));}
		set { this._toughness = (float)value; }
	}

	/// <summary>
	/// 속성피해변화
	/// </summary>
	int[] attributeCorrection = new int[6];
	/// <summary>
	/// Six slots indexed by the Type_Attribute value; SetJson fills only the Fire, Water, Wind,
	/// Light and Dark slots, and any other slot keeps its previous value.
	/// </summary>
	public int[] AttributeCorrection
	{
		get { return this.attributeCorrection; }
		set { this.attributeCorrection = value; }
	}

	/// <summary>
	/// 진화인덱스
	/// </summary>
	public int EvolutionIndex { get; set; }

	/// <summary>
	/// 진화에 필요한 강화재료
	/// </summary>
	public int EvolutionStone01 { get; set; }

	/// <summary>
	/// 진화에 필요한 강화재료의 갯수
	/// </summary>
	public int EvolutionStone01Count { get; set; }

	/// <summary>
	/// 진화에 필요한 강화재료2
	/// </summary>
	public int EvolutionStone02 { get; set; }

	/// <summary>
	/// 진화에 필요한 강화재료2의 갯수
	/// </summary>
	public int EvolutionStone02Count { get; set; }

	/// <summary>
	/// 나이
	/// </summary>
	public int Age { get; set; }

	/// <summary>
	/// 성별
	/// </summary>
	public string Gender { get; set; }

	/// <summary>
	/// 출신지
	/// </summary>
	public string Origin { get; set; }

	/// <summary>
	/// 병과 명
	/// </summary>
	public Type_Weapon Weapon { get; set; }
	public string WeaponStr
	{
		get { return Weapon.ToString(); }
		set { Weapon = (Type_Weapon)System.Enum.Parse(typeof(Type_Weapon), value); }
	}

	/// <summary>
	/// 병과 표기 명
	/// </summary>
	public string WeaponText { get; set; }

	/// <summary>
	/// 취미
	/// </summary>
	public string Hobby { get; set; }

	/// <summary>
	/// 성격
	/// </summary>
	public string Personality { get; set; }

	/// <summary>
	/// 소개
	/// </summary>
	public string Introduce { get; set; }

	/// <summary>
	/// 이펙트명
	/// </summary>
	public string EffectName { get; set; }

	/// <summary>
	/// 소환에 필요한 MP
	/// </summary>
	public int SummonMp
	{
		get
		{
			// Cost comes from the CardSummonCost row for this class, with the column picked by
			// GrowthType: Low -> Low, Medium -> Normal, High -> High; any other growth type costs
			// 0.
			CardSummonCostData cardSummonCostData = LocalDataManager.Instance.TryGetData<CardSummonCostData>(LocalDataManager.Type.CardSummonCost, this.Class);
			switch(GrowthType)
			{
			case Type_Growth.Low:
				return cardSummonCostData.Low;

			case Type_Growth.Medium:
				return cardSummonCostData.Normal;

			case Type_Growth.High:
				return cardSummonCostData.High;

			default:
				return 0;
			}
		}
	}

	/// <summary>
	/// Rune ids, one entry per slot, kept at least MaxRuneSlot long by the UltimateCount setter.
	/// </summary>
	List<ulong> _runeIdList = new List<ulong>();

	/// <summary>
	/// 해당 카드에 장착된 룬 리스트.
	/// </summary>
	public List<ulong> RuneList
	{
		get { return this._runeIdList; }
		set
		{
			// A null assignment is ignored, so GetRuneValue and the padding in UltimateCount
			// always have a list to work on.
			if(value != null)
				this._runeIdList = value;
		}
	}

	public int MaxRuneSlot { get { return FormulaManager.GetCardMaxRuneSlot(this.Class, this.UltimateCount); } }

	public int MaxUltimate
	{
		get
		{
			CardMaxUltimatePerClassData cardMaxUltimatePerClassData = LocalDataManager.Instance.TryGetData<CardMaxUltimatePerClassData>(LocalDataManager.Type.CardMaxUltimatePerClass, this.Class);
			return cardMaxUltimatePerClassData.MaxUltimate;
		}
	}

	public bool IsMaxUltimate()
	{
		// True only when the count equals the class maximum exactly; a missing table row gives
		// false.
		CardMaxUltimatePerClassData cardMaxUltimatePerClassData = LocalDataManager.Instance.TryGetData<CardMaxUltimatePerClassData>(LocalDataManager.Type.CardMaxUltimatePerClass, this.Class);
		if(cardMaxUltimatePerClassData != null)
		{
			return (cardMaxUltimatePerClassData.MaxUltimate == this.UltimateCount);
		}
		else
			return false;
	}

	public bool Ultimate()
	{
		// Raises the count by one and returns true if it stays within the class maximum; with max
		// 3 and count 3 the count goes to 4, is set back to 3 and false is returned. A missing row
		// returns false without changing the count. Each assignment runs the UltimateCount setter,
		// so rune slots grow with the new count.
		CardMaxUltimatePerClassData cardMaxUltimatePerClassData = LocalDataManager.Instance.TryGetData<CardMaxUltimatePerClassData>(LocalDataManager.Type.CardMaxUltimatePerClass, this.Class);
		if(cardMaxUltimatePerClassData != null)
		{
			this.UltimateCount++;
			if(cardMaxUltimatePerClassData.MaxUltimate < this.UltimateCount)
			{
				this.UltimateCount = cardMaxUltimatePerClassData.MaxUltimate;
				return false;
			}
		}
		else
			return false;

		return true;
	}

	public float GetRuneValue(Type_RuneSkill runeSkill)
	{
		// Scans slots in order and returns the PowerRate of the first rune whose skill matches;
		// later matching runes are ignored, ids UserManager cannot resolve are skipped, and 0 is
		// returned when nothing matches.
		float value = 0;
		RuneData runeData = null;
		for(int i = 0; i < _runeIdList.Count; i++)
		{
			runeData = UserManager.Instance.GetRuneData(this._runeIdList[i]);
			if(runeData != null)
			{
				if(runeSkill == runeData.RuneSkill)
				{
					value = runeData.PowerRate;
					break;
				}
			}
		}

		return value;
	}

	public float GetGuildFacilitiesValue(Type_GuildFacility guildFacility)
	{
		// Looks up the user's guild facility level and turns its percentage into a fraction, e.g.
		// 15 -> 0.15; Clinic feeds HP, Gym feeds attack, and any other facility or a missing row
		// gives 0.
		float value = 0f;
		switch(guildFacility)
		{
		case Type_GuildFacility.Clinic:
			GuildClinicEffectPerLevelData guildClinicEffectPerLevelData = LocalDataManager.Instance.TryGetData<GuildClinicEffectPerLevelData>(LocalDataManager.Type.GuildClinicEffectPerLevel, UserManager.Instance.UserData.GuildClinicLevel);
			if(guildClinicEffectPerLevelData != null)
				value = guildClinicEffectPerLevelData.HPRateIncreases / 100f;
			break;

		case Type_GuildFacility.Gym:
			GuildGymEffectPerLevelData guildGymEffectPerLevelData = LocalDataManager.Instance.TryGetData<GuildGymEffectPerLevelData>(LocalDataManager.Type.GuildGymEffectPerLevel, UserManager.Instance.UserData.GuildGymLevel);
			if(guildGymEffectPerLevelData != null)
				value = guildGymEffectPerLevelData.AttackRateIncreases / 100f;
			break;
		}

		return value;
	}

	public int GetAttack(int level)
	{
		// Passes level, class, growth type, base attack, Attack rune rate and Gym rate to
		// FormulaManager; GetHp does the same with the Life rune and Clinic.
		return FormulaManager.GetCardAttack(level, this.Class, (int)this.GrowthType, this._defaultAttack, GetRuneValue(Type_RuneSkill.Attack), GetGuildFacilitiesValue(Type_GuildFacility.Gym));
	}

	public int GetHp(int level)
	{
		return FormulaManager.GetCardHp(level, this.Class, (int)this.GrowthType, this._defaultHp, GetRuneValue(Type_RuneSkill.Life), GetGuildFacilitiesValue(Type_GuildFacility.Clinic));
	}
	
	public override void SetJson(Dictionary<string, object> json)
	{
		// Level is reset to 1 so stat getters start from the base level.
		this.Level					= 1;
		this.Index					= Convert.ToInt32(json["index"]);
		this.Name					= Convert.ToString(json["name"]);
		this.Class					= Convert.ToInt32(json["class"]);
		this.AttributeStr			= Convert.ToString(json["attribute"]);
		this.AttackTypeStr			= Convert.ToString(json["attack_type"]);
		this.DefaultBonusMp			= Convert.ToInt32(json["bonus_mp"]);
		this.GrowthTypeStr			= Convert.ToString(json["growth_type"]);
		this.MultipleAttackCount	= Convert.ToInt32(json["mat"]);
		this.ContinuousAttackCount	= Convert.ToInt32(json["msa"]);
		this.DefaultHp				= Convert.ToInt32(json["hp"]);
		this.DefaultAttack			= Convert.ToInt32(json["att"]);
		// Goes through the property setters, so speed and range are divided by 100 and toughness
		// is converted to float.
		this.MoveSpeed				= Convert.ToInt32(json["spe"]);
		this.AttackSpeed			= Convert.ToSingle(json["rat"]);
		this.AttackRange			= Convert.ToInt32(json["ran"]);
		this.Toughness				= Convert.ToInt32(json["tou"]);
		this.attributeCorrection[(int)Type_Attribute.Fire]		= Convert.ToInt32(json["fire"]);
		this.attributeCorrection[(int)Type_Attribute.Water]		= Convert.ToInt32(json["water"]);
		this.attributeCorrection[(int)Type_Attribute.Wind]		= Convert.ToInt32(json["wind"]);
		this.attributeCorrection[(int)Type_Attribute.Light]		= Convert.ToInt32(json["light"]);
		this.attributeCorrection[(int)Type_Attribute.Dark]		= Convert.ToInt32(json["dark"]);
		this.EvolutionIndex			= Convert.ToInt32(json["evolve_index"]);
		this.EvolutionStone01		= Convert.ToInt32(json["evolve_stone01"]);
		this.EvolutionStone01Count	= Convert.ToInt32(json["evolve_stone01_need"]);
		this.EvolutionStone02		= Convert.ToInt32(json["evolve_stone02"]);
		this.EvolutionStone02Count	= Convert.ToInt32(json["evolve_stone02_need"]);
		this.EffectName				= Convert.ToString(json["effect"]);
		this.Age					= Convert.ToInt32(json["age"]);
		this.Gender					= Convert.ToString(json["gender"]);
		this.Origin					= Convert.ToString(json["origin"]);
		this.WeaponText				= Convert.ToString(json["weapon"]);
		this.WeaponStr				= Convert.ToString(json["weapon_ani"]);
		this.Hobby					= Convert.ToString(json["hobby"]);
		this.Personality			= Convert.ToString(json["personality"]);
		this.Introduce				= Convert.ToString(json["introduce"]);

		// Set last, after Class is loaded, so MaxRuneSlot uses this card's class when the setter
		// pads the rune list.
		this.UltimateCount = 0;
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("index",				Index);
		json.Add("name",				Name);
		json.Add("class",				Class);
		json.Add("attribute",			AttributeStr);
		json.Add("attack_type",			AttackTypeStr);
		json.Add("bonus_mp",			DefaultBonusMp);
		json.Add("growth_type",			GrowthTypeStr);
		json.Add("mat",					MultipleAttackCount);
		json.Add("msa",					ContinuousAttackCount);
		json.Add("hp",					DefaultHp);
		json.Add("att",					DefaultAttack);
		// Speed, attack speed and toughness are read through the rune-adjusted getters, so
		// equipped runes change what is written; speed and range are multiplied back by 100 and
		// truncated.
		json.Add("spe",					(int)(MoveSpeed * 100f));
		json.Add("rat",					AttackSpeed);
		json.Add("ran",					(int)(AttackRange * 100f));
		json.Add("tou",					Toughness);
		json.Add("fire",				attributeCorrection[(int)Type_Attribute.Fire]);
		json.Add("water",				attributeCorrection[(int)Type_Attribute.Water]);
		json.Add("wind",				attributeCorrection[(int)Type_Attribute.Wind]);
		json.Add("light",				attributeCorrection[(int)Type_Attribute.Light]);
		json.Add("dark",				attributeCorrection[(int)Type_Attribute.Dark]);
		json.Add("evolve_index",		EvolutionIndex);
		json.Add("evolve_stone01",		EvolutionStone01);
		json.Add("evolve_stone01_need",	EvolutionStone01Count);
		json.Add("evolve_stone02",		EvolutionStone02);
		json.Add("evolve_stone02_need",	EvolutionStone02Count);
		json.Add("effect",				EffectName);
		json.Add("age",					Age);
		json.Add("gender",				Gender);
		json.Add("origin",				Origin);
		json.Add("weapon",				WeaponText);
		json.Add("weapon_ani",			WeaponStr);
		json.Add("hobby",				Hobby);
		json.Add("personality",			Personality);
		json.Add("introduce",			Introduce);
		return json;
	}

	public CardData Copy()
	{
		// MemberwiseClone shares reference fields, so the rune list and correction array are
		// replaced; the copy gets zero-filled rune ids sized by the UltimateCount setter, not this
		// card's equipped runes.
		CardData copyCardData = this.MemberwiseClone() as CardData;
		copyCardData._runeIdList = new List<ulong>();
		copyCardData.UltimateCount = this.UltimateCount;
		if(this.attributeCorrection != null)
			copyCardData.attributeCorrection = new int[this.attributeCorrection.Length];
		for(int i = 0; i < this.attributeCorrection.Length; i++)
			copyCardData.attributeCorrection[i] = this.attributeCorrection[i];

		return copyCardData;
	}
}
