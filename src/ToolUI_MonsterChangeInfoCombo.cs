/*
 * Combo box for a monster's size or size type. Each button click rebuilds the choices, and a
 * clicked item becomes pending. ApplyData writes the pending value to the stored MonsterData and
 * clears it.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;


public class ToolUI_MonsterChangeInfoCombo : MonoBehaviour
{
	public enum	Type
	{
		None = 0,
		
		Size,
		SizeType,
	};
	
	public	Type	ComboType;
	public	Text	Name;

	public	ToolUI_ComboBox	ComboBox;
	
	MonsterData		_monsterData;
	string	_changeValue = string.Empty;
	/// <summary>
	/// Holds the value captured by SetMonsterData. It is reselected while nothing is pending.
	/// </summary>
	string	_selectItemName = string.Empty;

	
	void Start()
	{
		ComboBox.ButtonClickEvent = ClickButton;
		ComboBox.ItemClickEvent = ClickItem;
		ComboBox.ClickMoveTransform = transform;
	}

	protected virtual void SetMonsterData(MonsterData monster)
	{
		_changeValue = string.Empty;
		
		_monsterData = monster;
		if (null != Name)
		{
			Name.text = ComboType.ToString() + " : ";
		}
		
		//選択中のアイテム名
		_selectItemName = string.Empty;
		switch (ComboType)
		{
			case Type.Size:			_selectItemName = monster.Size.ToString();			break;
			case Type.SizeType:		_selectItemName = monster.SizeType.ToString();		break;
		}
		ComboBox.SelectItem(_selectItemName);
	}
	
	void AddItem()
	{
		List<string> addItemList = new List<string>();
		
		switch (ComboType)
		{
			case Type.Size:
				// Sizes come from the upgrade entry keyed by the monster's stored SizeType, not by
				// a pending SizeType choice. For example, MinSize 10, MaxSize 30 and Increase 10
				// give 10, 20, 30. Increase must be positive for the loop to end, and a missing
				// entry gives an empty list.
				MonsterUpgradeValueData	upgradeValueData = LocalDataManager.Instance.TryGetData< MonsterUpgradeValueData >( LocalDataManager.Type.MonsterUpgrade, (int)_monsterData.SizeType );
				
				if (null != upgradeValueData)
				{
					for (int i = upgradeValueData.MinSize; i <= upgradeValueData.MaxSize; i += upgradeValueData.Increase)
					{
						addItemList.Add(i.ToString());
					}
				}
				break;
				
			case Type.SizeType:
				// Lists every size type from Small up to, but not including, Max.
				for (Type_MonsterSize i = Type_MonsterSize.Small; i < Type_MonsterSize.Max; ++i)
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
		// This is skipped when nothing is pending or no monster is set, and the pending value is
		// kept.
		if (string.Empty != _changeValue
		&&	null != _monsterData)
		{
			switch (ComboType)
				{
				case Type.Size:
					_monsterData.Size = System.Convert.ToInt32(_changeValue);	
					break;
				case Type.SizeType:
					_monsterData.SizeTypeStr = System.Convert.ToString(_changeValue);
					break;
				}
				
			_changeValue = string.Empty;
		}
	}
}
