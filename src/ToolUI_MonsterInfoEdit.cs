/*
 * An input-field version of a ToolUI_MonsterInfo row. It shows a field's value as text, keeps
 * whatever the user types as a pending string, and on ApplyData converts that string to the
 * field's type and writes it into the monster. The input field starts with the same text GetValue
 * builds for the base row. A pending edit is dropped whenever new monster data arrives, and
 * cleared after a successful apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolUI_MonsterInfoEdit : ToolUI_MonsterInfo
{
    public InputField InputField;

    private string _changeValue = string.Empty;


    protected override void SetMonsterData(MonsterData card)
    {
        base.SetMonsterData(card);
        // Clearing here means typing done for one monster never carries over to the next one.
        _changeValue = string.Empty;

        //FieldType에 따른 스트링을 InputField에 전해주고.
        InputField.text = GetValue();
    }

    /// <summary>
    /// Stores the text as given, without checking it. Conversion happens only in ApplyData.
    /// </summary>
    public void ChangeValue(Text resultText)            //Edit됐을 때 값 변경
    {
        //FieldType에 따른 _changeValue 스트링에 리턴.
        _changeValue = resultText.text;
    }

    private void ApplyData()                    // 수정완료
    {
        // An empty pending value means no edit was made, so clearing the input box cannot blank a
        // field; the old value stays.
        if (string.Empty != _changeValue && null != _monsterData)
        {
            // Fields with no case here, such as Cooltime or SummonMp, are left unchanged, but the
            // pending value is still cleared below.
            switch (FieldType)
            {
                case Type.Index:
                    {
                        // Convert.ToInt32 throws a FormatException on text that is not a whole
                        // number, such as "1.5" or "abc". In that case the method leaves before
                        // _changeValue is cleared.
                        _monsterData.Index = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Name:
                    {
                        _monsterData.Name = System.Convert.ToString(_changeValue);
                    }
                    break;

                case Type.Class:
                    {
                        _monsterData.Class = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Attribute:
                    {
                        // Written as the raw string, without checking that the name matches an
                        // attribute.
                        _monsterData.AttributeStr = System.Convert.ToString(_changeValue);
                    }
                    break;

                case Type.SkinType:
                    {
                        _monsterData.SkinTypeStr = System.Convert.ToString(_changeValue);
                    }
                    break;

                case Type.Mat:
                    {
                        _monsterData.MultipleAttackCount = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Msa:
                    {
                        _monsterData.ContinuousAttackCount = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Hp_s:
                    {
                        _monsterData.Hp_s = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Att_s:
                    {
                        _monsterData.Attack_s = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Hp_m:
                    {
                        _monsterData.Hp_m = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Att_m:
                    {
                        _monsterData.Attack_m = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Hp_l:
                    {
                        _monsterData.Hp_l = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Att_l:
                    {
                        _monsterData.Attack_l = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Hp_o:
                    {
                        _monsterData.Hp_o = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Att_o:
                    {
                        _monsterData.Attack_o = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                // Speed and range are typed as shown on display; their setters divide by 100, so
                // entering the shown "200" stores 2.
                case Type.Spe:
                    {
                        _monsterData.MoveSpeed = System.Convert.ToSingle(_changeValue);
                    }
                    break;

                case Type.Rat:
                    {
                        // Rate is neither scaled for display in GetValue nor scaled here.
                        _monsterData.AttackSpeed = System.Convert.ToSingle(_changeValue);
                    }
                    break;

                case Type.Ran:
                    {
                        _monsterData.AttackRange = System.Convert.ToSingle(_changeValue);
                    }
                    break;

                case Type.Tou:
                    {
                        _monsterData.Toughness = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Fire:
                    {
                        // Fire through Dark map to AttributeCorrection indexes 1 to 5 in that
                        // order, the same indexes GetValue reads. These values are parsed as
                        // integers, so a fractional entry throws.
                        _monsterData.AttributeCorrection[1] = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Water:
                    {
                        _monsterData.AttributeCorrection[2] = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Wind:
                    {
                        _monsterData.AttributeCorrection[3] = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Light:
                    {
                        _monsterData.AttributeCorrection[4] = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.Dark:
                    {
                        _monsterData.AttributeCorrection[5] = System.Convert.ToInt32(_changeValue);
                    }
                    break;

                case Type.DropMp:
                    {
                        _monsterData.DropMp = System.Convert.ToInt32(_changeValue);
                    }
                    break;
            }

            // Reached only after a successful write, so a failed conversion keeps the text
            // pending.
            _changeValue = string.Empty;
        }
    }
}
