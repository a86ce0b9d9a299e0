/*
 * Displays one card or character stat as a label and value pair, picked by FieldType. SetCardData
 * and SetCardCharacter store their source, then fill the label with the field name and the value
 * from GetValue. ResetCardData blanks both texts but keeps the stored data, which subclasses
 * reuse.
 */
using UnityEngine;

using UnityEngine.UI;

public class ToolUI_CardInfo : MonoBehaviour
{
	public enum	Type
	{
		None = 0,

		Index,
		Name,
		Class,
		Attribute,
		Job,
		BonusMp,
		GrowthType,
		Mat,
		Msa,
        Hp,
        Att,
        Spe,
        Rat,
        Ran,
        Tou,
        Fire,
        Water,
        Wind,
        Light,
        Dark,
        EvolveIndex,
        EvolveStone1,
        EvolveStone1n,
        EvolveStone2,
        EvolveStone2n,
		Effect,
		Age,
		Gender,
		Origin,
		Weapon,
		WeaponText,
		Hobby,
		Personality,
		Introduce,
		ResultAttck,
		ResultHp,
		ResultBonusMp,
		
		/// <summary>
		/// Every other type reads CardData. Only this one reads CardCharacter.
		/// </summary>
		GutsUpHp,
	};
	
	public	Text		Name;
	public	Text		Value;
	public	Type		FieldType;

	protected CardData			_cardData;
	protected CardCharacter		_cardCharacter;
	
	
	protected virtual void SetCardData(CardData card)
	{
		_cardData = card;
		if (null != Name)
		{
			Name.text = FieldType.ToString() + " : ";
		}
		if (null != Value)
		{
			Value.text = GetValue();
		}
	}
	
	protected virtual void SetCardCharacter(CardCharacter cardCharacter)
	{
		_cardCharacter = cardCharacter;
		if (null != Name)
		{
			Name.text = FieldType.ToString() + " : ";
		}
		if (null != Value)
		{
			Value.text = GetValue();
		}
	}
	
	protected virtual void ResetCardData()
	{
		if (null != Name)
		{
			Name.text = string.Empty;
		}
		if (null != Value)
		{
			Value.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Card fields are read first, then character fields. A null source or an unmatched type yields
	/// an empty string. For example, GutsUpHp with no character set gives an empty value.
	/// </summary>
	protected string GetValue()
	{
		string ValueText = string.Empty;
		
		if (null != _cardData)
		{
			switch (FieldType)
			{
			case Type.Index:		ValueText = _cardData.Index.ToString();							break;
			case Type.Name:			ValueText = _cardData.Name.ToString();							break;
			case Type.Class:		ValueText = _cardData.Class.ToString();							break;
			case Type.Attribute:	ValueText = _cardData.Attribute.ToString();						break;
			// The Job row shows AttackType.
			case Type.Job:			ValueText = _cardData.AttackType.ToString();					break;
			case Type.BonusMp:		ValueText = _cardData.DefaultBonusMp.ToString();				break;
			case Type.GrowthType:	ValueText = _cardData.GrowthType.ToString();					break;
			case Type.Mat:			ValueText = _cardData.MultipleAttackCount.ToString();			break;
			case Type.Msa:			ValueText = _cardData.ContinuousAttackCount.ToString();			break;
            case Type.Hp:			ValueText = _cardData.DefaultHp.ToString();						break;
			case Type.Att:			ValueText = _cardData.DefaultAttack.ToString();					break;
			// Speed and range are shown scaled by 100, so a MoveSpeed of 1.5 shows as 150. Rat is
			// not scaled.
			case Type.Spe:			ValueText = (_cardData.MoveSpeed * 100.0f).ToString();			break;
			case Type.Rat:			ValueText = _cardData.AttackSpeed.ToString();					break;
			case Type.Ran:			ValueText = (_cardData.AttackRange * 100.0f).ToString();		break;
			case Type.Tou:			ValueText = _cardData.Toughness.ToString();						break;
			// The array is indexed by the attribute enum cast to int, so it must cover all five
			// attributes.
			case Type.Fire:			ValueText = _cardData.AttributeCorrection[(int)Type_Attribute.Fire].ToString(); break;
			case Type.Water:		ValueText = _cardData.AttributeCorrection[(int)Type_Attribute.Water].ToString(); break;
			case Type.Wind:			ValueText = _cardData.AttributeCorrection[(int)Type_Attribute.Wind].ToString(); break;
			case Type.Light:		ValueText = _cardData.AttributeCorrection[(int)Type_Attribute.Light].ToString(); break;
			case Type.Dark:			ValueText = _cardData.AttributeCorrection[(int)Type_Attribute.Dark].ToString(); break;
			case Type.EvolveIndex:	ValueText = _cardData.EvolutionIndex.ToString();				break;
			case Type.EvolveStone1:	ValueText = _cardData.EvolutionStone01.ToString();				break;
			case Type.EvolveStone1n:ValueText = _cardData.EvolutionStone01Count.ToString();			break;
			case Type.EvolveStone2:	ValueText = _cardData.EvolutionStone02.ToString();				break;
			case Type.EvolveStone2n:ValueText = _cardData.EvolutionStone02Count.ToString();			break;
			case Type.Effect:		ValueText = _cardData.EffectName.ToString();					break;
			case Type.Age:			ValueText = _cardData.Age.ToString();							break;
			case Type.Gender:		ValueText = _cardData.Gender.ToString();						break;
			case Type.Origin:		ValueText = _cardData.Origin.ToString();						break;
			case Type.Weapon:		ValueText = _cardData.Weapon.ToString();						break;
			case Type.WeaponText:	ValueText = _cardData.WeaponText.ToString();					break;
			case Type.Hobby:		ValueText = _cardData.Hobby.ToString();							break;
			case Type.Personality:	ValueText = _cardData.Personality.ToString();					break;
			case Type.Introduce:	ValueText = _cardData.Introduce.ToString();						break;
			// The Result rows show Attack, Hp and BonusMp, not the Default values.
			case Type.ResultAttck:	ValueText = _cardData.Attack.ToString();						break;
			case Type.ResultHp:		ValueText = _cardData.Hp.ToString();							break;
			case Type.ResultBonusMp:ValueText = _cardData.BonusMp.ToString();						break;
			}
		}
		
		// This runs after the card switch. For GutsUpHp, the character's MaxHp is therefore used
		// whenever a character is set.
		if (null != _cardCharacter)
		{
			switch (FieldType)
			{
				case Type.GutsUpHp:		ValueText = _cardCharacter.MaxHp.ToString();			break;
			}
		}
			
		return ValueText;
	}
}
