/*
 * Combo box for one card property with a fixed set of choices: attribute, job, growth type,
 * gender, origin or weapon. Start builds the choices once, and SetCardData selects the card's
 * current value. A clicked item is kept as pending, and ApplyData writes it back as a string.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;

public class ToolUI_CardInfoCombo : MonoBehaviour
{
	public	enum	Type
	{
		None = 0,

		Attribute,
		Job,
		GrowthType,
		Gender,
		Origin,
		Weapon,
	};
	
	public	Type	ComboType;
	public	Text	Name;

	public	ToolUI_ComboBox	ComboBox;
	
	CardData	_cardData;
	/// <summary>
	/// Only SetCardData clears this value, so calling ApplyData again writes the same choice again.
	/// </summary>
	string	_changeValue = string.Empty;
	
	void Start()
	{
		// The list does not depend on any card, so items are added once. No button callback is
		// wired.
		AddItem();
		ComboBox.ItemClickEvent = ClickItem;
		ComboBox.ClickMoveTransform = transform;
	}
	
	void SetCardData(CardData card)
	{
		_changeValue = string.Empty;
		
		_cardData = card;
		if (null != Name)
		{
			Name.text = ComboType.ToString() + " : ";
		}
		
		//今のが何かを出しておく
		string selectName = string.Empty;
		switch (ComboType)
		{
		case Type.Attribute:	selectName = card.Attribute.ToString();		break;
		case Type.Job:			selectName = card.AttackType.ToString();					break;
		case Type.GrowthType:	selectName = card.GrowthType.ToString();					break;
		// Gender and Origin are already strings and are selected exactly as stored.
		case Type.Gender:		selectName = card.Gender;									break;
		case Type.Origin:		selectName = card.Origin;									break;
		case Type.Weapon:		selectName = card.Weapon.ToString();						break;
		}
		ComboBox.SelectItem(selectName);
	}
	
	void AddItem()
	{
		List<string> addItemList = new List<string>();
		
		switch (ComboType)
		{
		case Type.Attribute:
				addItemList.Add(Type_Attribute.Fire.ToString());
				addItemList.Add(Type_Attribute.Water.ToString());
				addItemList.Add(Type_Attribute.Wind.ToString());
				addItemList.Add(Type_Attribute.Light.ToString());
				addItemList.Add(Type_Attribute.Dark.ToString());
			break;
		case Type.Job:
				addItemList.Add(Type_Job.Slash.ToString());
				addItemList.Add(Type_Job.Pierce.ToString());
				addItemList.Add(Type_Job.Impact.ToString());
				addItemList.Add(Type_Job.Bow.ToString());
				addItemList.Add(Type_Job.Gun.ToString());
				addItemList.Add(Type_Job.Magic.ToString());
				addItemList.Add(Type_Job.Healer.ToString());
			break;
		case Type.GrowthType:
				addItemList.Add(Type_Growth.Low.ToString());
				addItemList.Add(Type_Growth.Medium.ToString());
				addItemList.Add(Type_Growth.High.ToString());
			break;
		case Type.Gender:
				addItemList.Add(Type_Gender.Male.ToString());
				addItemList.Add(Type_Gender.Female.ToString());
			break;
		case Type.Origin:
			string addName;
			// Lists every origin from None up to, but not including, Max, with underscores shown
			// as spaces. For example, A_B appears as "A B", and ApplyData stores that spaced text
			// in Origin.
			for (Type_Origin_Name i = Type_Origin_Name.None; i < Type_Origin_Name.Max; ++i)
			{
				addName = i.ToString();
				addName = addName.Replace("_", " ");
				addItemList.Add(addName);
			}
			break;
		case Type.Weapon:
			// The range is inclusive, covering Axe through Wand in enum order.
			for (Type_Weapon i = Type_Weapon.Axe; i <= Type_Weapon.Wand; ++i)
			{
				addItemList.Add(i.ToString());
			}
			break;
		}
		
		ToolUI_ListItem.Data addData = null;
		for (int i = 0; i < addItemList.Count; ++i)
		{
			addData = new ToolUI_ListItem.Data();
			addData.Name = addItemList[i];
			ComboBox.AddItem(addData);
		}
	}
	
	void ClickItem(string name)
	{
		_changeValue = name;
	}
	
	//適応はここから
	public void ApplyData()
	{
		if (string.Empty != _changeValue
		&&	null != _cardData)
		{
			switch (ComboType)
			{
			// Enum-backed choices are written as their names through the string-typed Str
			// properties.
			case Type.Attribute:		_cardData.AttributeStr = _changeValue;			break;
			case Type.Job:				_cardData.AttackTypeStr = _changeValue;			break;
			case Type.GrowthType:		_cardData.GrowthTypeStr = _changeValue;			break;
			case Type.Gender:			_cardData.Gender = _changeValue;				break;
			case Type.Origin:			_cardData.Origin = _changeValue;				break;
			case Type.Weapon:			_cardData.WeaponStr = _changeValue;				break;
			}
		}
	}
}
