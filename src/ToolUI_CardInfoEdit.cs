/*
 * Editable version of a card stat row. On top of the label and value, it fills an InputField with
 * the current value and records typed text through ChangeValue. ApplyData then converts that text
 * to the field's type and writes it into the card.
 */
using UnityEngine;
using UnityEngine.UI;


public class ToolUI_CardInfoEdit : ToolUI_CardInfo
{
	public	InputField	InputField;

	private string		_changeValue = string.Empty;
	
	protected override void SetCardData(CardData card)
	{
		base.SetCardData(card);
		
		_changeValue = string.Empty;
		// This is filled after base.SetCardData, so it matches the value label, including the
		// scaled speed and range.
		InputField.text		= GetValue();
	}
	
	/// <summary>
	/// Takes whatever text the given Text component currently shows.
	/// </summary>
	public void ChangeValue(Text resultText)
	{
		_changeValue = resultText.text;
	}

	//適応はここから
	void ApplyData()
	{
		// If there is no pending text or no card, nothing is written.
		if (string.Empty != _changeValue
		&&	null != _cardData)
		{
			switch (FieldType)
			{
			// ToInt32 and ToSingle throw on non-numeric or out-of-range text. The throw skips
			// clearing _changeValue, so the bad text stays pending.
			case Type.Index:		_cardData.Index = System.Convert.ToInt32(_changeValue);												break;
			case Type.Name:			_cardData.Name = System.Convert.ToString(_changeValue);												break;
			case Type.Class:		_cardData.Class = System.Convert.ToInt32(_changeValue);												break;
			case Type.Attribute:	_cardData.AttributeStr = System.Convert.ToString(_changeValue);										break;
			case Type.Job:			_cardData.AttackTypeStr = System.Convert.ToString(_changeValue);									break;
			case Type.BonusMp:		_cardData.DefaultBonusMp = System.Convert.ToInt32(_changeValue);									break;
			case Type.GrowthType:	_cardData.GrowthTypeStr = System.Convert.ToString(_changeValue);									break;
			case Type.Mat:			_cardData.MultipleAttackCount = System.Convert.ToInt32(_changeValue);								break;
			case Type.Msa:			_cardData.ContinuousAttackCount = System.Convert.ToInt32(_changeValue);								break;
			case Type.Hp:			_cardData.DefaultHp = System.Convert.ToInt32(_changeValue); if (null != _cardCharacter) { _cardCharacter.Guts = _cardCharacter.Guts; } break;
			case Type.Att:			_cardData.DefaultAttack = System.Convert.ToInt32(_changeValue);										break;
			// Spe and Ran are typed as shown on display; their setters divide by the 100 used there.
			case Type.Spe:			_cardData.MoveSpeed = System.Convert.ToSingle(_changeValue);										break;
			// ToSingle parses with the current culture, so the decimal separator follows the
			// machine's locale.
			case Type.Rat:			_cardData.AttackSpeed = System.Convert.ToSingle(_changeValue);										break;
			case Type.Ran:			_cardData.AttackRange = System.Convert.ToSingle(_changeValue);										break;
			case Type.Tou:			_cardData.Toughness = System.Convert.ToInt32(_changeValue);											break;
			// Writes the same AttributeCorrection slot that GetValue reads for this attribute.
			case Type.Fire:			_cardData.AttributeCorrection[(int)Type_Attribute.Fire] = System.Convert.ToInt32(_changeValue);		break;
			case Type.Water:		_cardData.AttributeCorrection[(int)Type_Attribute.Water] = System.Convert.ToInt32(_changeValue);	break;
			case Type.Wind:			_cardData.AttributeCorrection[(int)Type_Attribute.Wind] = System.Convert.ToInt32(_changeValue);	break;
			case Type.Light:		_cardData.AttributeCorrection[(int)Type_Attribute.Light] = System.Convert.ToInt32(_changeValue);	break;
			case Type.Dark:			_cardData.AttributeCorrection[(int)Type_Attribute.Dark] = System.Convert.ToInt32(_changeValue);		break;
			case Type.EvolveIndex:	_cardData.EvolutionIndex = System.Convert.ToInt32(_changeValue);									break;
			case Type.EvolveStone1:	_cardData.EvolutionStone01 = System.Convert.ToInt32(_changeValue);									break;
			case Type.EvolveStone1n:_cardData.EvolutionStone01Count = System.Convert.ToInt32(_changeValue);								break;
			case Type.EvolveStone2:	_cardData.EvolutionStone02 = System.Convert.ToInt32(_changeValue);									break;
			case Type.EvolveStone2n:_cardData.EvolutionStone02Count = System.Convert.ToInt32(_changeValue);								break;
			case Type.Effect:		_cardData.EffectName = System.Convert.ToString(_changeValue);										break;
			case Type.Age:			_cardData.Age = System.Convert.ToInt32(_changeValue);												break;
			case Type.Gender:		_cardData.Gender = System.Convert.ToString(_changeValue);											break;
			case Type.Origin:		_cardData.Origin = System.Convert.ToString(_changeValue);											break;
			case Type.Weapon:		_cardData.WeaponStr = System.Convert.ToString(_changeValue);										break;
			case Type.WeaponText:	_cardData.WeaponText = System.Convert.ToString(_changeValue);										break;
			case Type.Hobby:		_cardData.Hobby = System.Convert.ToString(_changeValue);											break;
			case Type.Personality:	_cardData.Personality = System.Convert.ToString(_changeValue);										break;
			case Type.Introduce:	_cardData.Introduce = System.Convert.ToString(_changeValue);										break;
			}

			// Types with no case, such as the Result rows and GutsUpHp, still clear the pending
			// text without writing anything.
			_changeValue = string.Empty;
		}
	}
}
