/*
 * One editable row of the monster tool, whose combo box offers the fixed choices for one field.
 * Start fills the choices once, so the list never changes if ComboType changes later.
 * SetMonsterData remembers the monster, labels the row, and shows the current value. Picking an
 * item only records a pending value, and nothing changes on the monster until ApplyData writes it
 * to the matching string property. So the order is SetMonsterData, then a pick, then ApplyData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ToolUI_MonsterInfoCombo : MonoBehaviour
{
    public enum Type
    {
        None,
        Attribute,
        SizeType,
        SkinType,
        Origin1,
        Origin2,
        Origin3,
        Origin4
    }

    /// <summary>
    /// The upper bound, compared as an int, for the origin names listed.
    /// </summary>
    private const int OriginNameCount = 35;

    public Type ComboType;
    public Text Name;
    public ToolUI_ComboBox ComboBox;

    private MonsterData _monsterData;
    private string _changeValue = string.Empty;

    private void Start ()
    {
        AddItem();
        ComboBox.ItemClickEvent = ClickItem;
        ComboBox.ClickMoveTransform = transform;
    }

    private void SetMonsterData(MonsterData monster)
    {
        // Clearing the pending pick here means a choice made for one monster is never applied to
        // the next one.
        _changeValue = string.Empty;
        _monsterData = monster;

        if (null != Name)
        {
            Name.text = ComboType.ToString() + " : ";
        }

        string value = string.Empty;
        switch (ComboType)
        {
            case Type.Attribute:
                {                                        
                    value = monster.Attribute.ToString();
                }
                break;

            case Type.SizeType:
                {
                    value = monster.SizeType.ToString();
                }
                break;

            case Type.SkinType:
                {
                    value = monster.SkinType.ToString();
                }
                break;                
        }
        // The Origin types leave value empty. The combo ignores an empty name, so those rows keep
        // showing whatever was shown before.
        ComboBox.SelectItem(value);
    }

    private void AddItem()                                  //콤보박스 리스트 추가
    {
        List<string> stringList = new List<string>();
        switch (ComboType)
        {
            case Type.Attribute:
                {
                    stringList.Add(Type_Attribute.Fire.ToString());
                    stringList.Add(Type_Attribute.Water.ToString());
                    stringList.Add(Type_Attribute.Wind.ToString());
                    stringList.Add(Type_Attribute.Light.ToString());
                    stringList.Add(Type_Attribute.Dark.ToString());
                }                
                break;

            case Type.SizeType:
                {
                    stringList.Add(Type_MonsterSize.Small.ToString());
                    stringList.Add(Type_MonsterSize.Medium.ToString());
                    stringList.Add(Type_MonsterSize.Large.ToString());
                    stringList.Add(Type_MonsterSize.Giant.ToString());
                }
                break;

            case Type.SkinType:
                {
                    stringList.Add(Type_MonsterSkin.Soft.ToString());
                    stringList.Add(Type_MonsterSkin.Normal.ToString());
                    stringList.Add(Type_MonsterSkin.Hard.ToString());
                }
                break;

            case Type.Origin1:
            case Type.Origin2:
            case Type.Origin3:
            case Type.Origin4:
                {
                    // This lists every Type_Origin_Name value from None's int up to, but not
                    // including, 35. All four Origin rows get the same list.
                    for (Type_Origin_Name name = Type_Origin_Name.None; (int)name < OriginNameCount; ++name)
                    {
                        string replaceName = name.ToString();
                        // Underscores in enum names are shown as spaces, so "A_B" is listed as "A
                        // B".
                        replaceName = replaceName.Replace("_", " ");
                        stringList.Add(replaceName);                        
                    }
                }
                break;
        }

        ToolUI_ListItem.Data data = null;
        for (int i = 0; i < stringList.Count; ++i)
        {
            data = new ToolUI_ListItem.Data();
            data.Name = stringList[i];
            ComboBox.AddItem(data);
        }
    }

    private void ClickItem(string name)
    {
        // This only stores the choice. ApplyData must be called before it reaches the monster.
        _changeValue = name;
    }
    
    public void ApplyData()
    {
        // Nothing is written until a monster has been set and an item picked. Origin rows are
        // never written, because no case handles them.
        if (string.Empty != _changeValue && null != _monsterData)
        {
            // The pending value is not cleared afterwards, so calling ApplyData again writes the
            // same string again.
            switch (ComboType)
            {
                case Type.Attribute:
                    {
                        _monsterData.AttributeStr = _changeValue;
                    }
                    break;

                case Type.SizeType:
                    {
                        _monsterData.SizeTypeStr = _changeValue;
                    }
                    break;

                case Type.SkinType:
                    {
                        _monsterData.SkinTypeStr = _changeValue;
                    }
                    break;
            }
        }
    }
}
