/*
 * Combo box for one numeric card setting: level, awakening count or guts level, picked by
 * ComboType. Start wires the button and item callbacks, and SetCardData records the card's current
 * value. Each button click rebuilds the choices from the card's maximums. A clicked item becomes a
 * pending value, which ApplyData writes and then clears.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 何パターンかColを読み込んで、覚醒段階とレベル設定する。
///
/// </summary>
public class ToolUI_CardChangeInfoCombo : MonoBehaviour
{
	public enum	Type
	{
		None = 0,
		
		Level,
		Awake,
		GutsUp,
	};
	
	public	Type	ComboType;
	public	Text	Name;

	public	ToolUI_ComboBox	ComboBox;
	
	CardData		_cardData;
	CardCharacter	_cardCharacter;
	/// <summary>
	/// Holds the pending choice from ClickItem. An empty value means there is nothing to apply.
	/// </summary>
	string	_changeValue = string.Empty;
	/// <summary>
	/// Holds the value the card had when it was set. It is reselected while nothing is pending.
	/// </summary>
	string	_selectItemName = string.Empty;

	
	void Start()
	{
		ComboBox.ButtonClickEvent = ClickButton;
		ComboBox.ItemClickEvent = ClickItem;
		ComboBox.ClickMoveTransform = transform;
	}

	protected virtual void SetCardData(CardData card)
	{
		_changeValue = string.Empty;
		
		_cardData = card;
		if (null != Name)
		{
			Name.text = ComboType.ToString() + " : ";
		}
		
		//選択中のアイテム名
		_selectItemName = string.Empty;
		// GutsUp has no case here, so its selection stays empty until SetCardCharacter runs.
		switch (ComboType)
		{
		case Type.Level:		_selectItemName = card.Level.ToString();				break;
		case Type.Awake:		_selectItemName = card.UltimateCount.ToString();		break;
		}
		ComboBox.SelectItem(_selectItemName);
	}
	
	//キャラから持ってきた時のみ、ゲージUp変更可能
	void SetCardCharacter(CardCharacter cardCharacter)
	{
		_cardCharacter = cardCharacter;
		
		switch (ComboType)
		{
			case Type.GutsUp:		_selectItemName = cardCharacter.Guts.ToString();		break;
		}
		ComboBox.SelectItem(_selectItemName);
	}
	
	/// <summary>
	/// Every branch reads _cardData, so SetCardData must run first. For example, MaxLevel 3 gives
	/// 1, 2, 3, while MaxUltimate 2 gives 0, 1, 2 because awakening starts at zero.
	/// </summary>
	void AddItem()
	{
		List<string> addItemList = new List<string>();
		
		switch (ComboType)
		{
			case Type.Level:
				for (int i = 1; i <= _cardData.MaxLevel; ++i)
				{
					addItemList.Add(i.ToString());
				}
				break;
			case Type.Awake:
				for (int i = 0; i <= _cardData.MaxUltimate; ++i)
				{
					addItemList.Add(i.ToString());
				}
				break;
			case Type.GutsUp:
				for (int i = 1; i <= _cardData.MaxGutsLevel; ++i)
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
	
	public void ClickButton()
	{
		// Rebuilding on each click keeps the range matched to the current card's maximums.
		ComboBox.RemoveAllItems();
		AddItem();
		
		if (string.Empty == _changeValue)
		{
			ComboBox.SelectItem(_selectItemName);
		}
		else
		{
			ComboBox.SelectItem(_changeValue);
		}
	}
	
	public void ClickItem(string name)
	{
		_changeValue = name;
	}
	
	public void ApplyData()
	{
		// Nothing happens while no item is chosen or no card is set, and the pending value is
		// kept. The strings are numbers built by AddItem, so ToInt32 can parse them.
		if (string.Empty != _changeValue
		&&	null != _cardData)
		{
			switch (ComboType)
				{
				case Type.Level:
					_cardData.Level = System.Convert.ToInt32(_changeValue);
					if (null != _cardCharacter)
					{
						_cardCharacter.Guts = _cardCharacter.Guts;
					}
					break;
				case Type.Awake:
					_cardData.UltimateCount = System.Convert.ToInt32(_changeValue);
					break;
				case Type.GutsUp:
					// GutsUp needs a CardCharacter; with only card data, _cardCharacter
					// is null here.
					if (null != _cardCharacter)
					{
						_cardCharacter.Guts = System.Convert.ToInt32(_changeValue);
					}
					break;
				}
				
			_changeValue = string.Empty;
		}
	}
}
