using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows one monster stat as a "FieldType : value" label pair; FieldType picks which stat.
/// </summary>
public class ToolUI_MonsterInfo : MonoBehaviour
{    

    public enum Type
    {
        None,
        Index, //	꿀벌종족	관련된 몬스터를 뽑을 때 사용(ID와 일치해야함)		
        Name, //	꿀벌검사	몬스터의 실제 이름
        Class, //	1	몬스터의 등급	1이면 MG1 -> 노말등급, 2면 MG2 -> 레어등급 이런식으로 
        Attribute, //	Fire	몬스터의 속성(불, 물, 바람, 빛, 어둠) Fire Water Wind Light Dark(첫글자가 대문자 나머지는 소문자) 
        SkinType, //	Hard	몬스터의 외피(부드러움, 보통, 단단함) Soft Normal Hard(세가지중 하나)
        SummonMp, //	20	몬스터를 소환할 때 쓰는 가격
        Cooltime, //	몬스터를 공격하면 재생성되기까지의 시간
        Mat, //	2	몬스터의 다중 공격 횟수(0이면 한번 1이면 2번)
        Msa, //	몬스터의 연속 공격 횟수(0이면 한번 1이면 2번)
        Hp_s, //	4000	몬스터 작은 사이즈의 체력
        Att_s, //	2000	몬스터 작은 사이즈의 공격력
        Hp_m, //	4800	몬스터 중간 사이즈의 체력
        Att_m, //	2400	몬스터 중간 사이즈의 공격력
        Hp_l, //	5600	몬스터 큰 사이즈의 체력
        Att_l, //	2800	몬스터 큰 사이즈의 공격력
        Hp_o, //	6400	몬스터 거대 사이즈의 체력
        Att_o, //	3200	몬스터 거대 사이즈의 공격력
        Spe,    //	2	몬스터의 이동 속도 1 2 3 (1은 100 2는 200 3은 300을 의미;  단, 0은 정지)
        Rat,    //	몬스터의 공격 빠르기
        Ran, //	1.5	몬스터의 공격 사거리 (0.75=>>75, 2.5=>>250, 1=>>100 ;  단, 0은 공격 불가)
        Tou, //	4	몬스터 슈퍼아머
        Fire,   //	1	몬스터가 불 속성 공격시 받는 데미지 비율
        Water,  //	몬스터가 물 속성 공격시 받는 데미지 비율
        Wind, //	1	몬스터가 바람 속성 공격시 받는 데미지 비율
        Light,  //	몬스터가 빛 속성 공격시 받는 데미지 비율
        Dark,   //	1	몬스터가 어둠 속성 공격시 받는 데미지 비율
        DropMp, //	80	몬스터가 사라질 때 드랍하는 마나(0이면 그리도 작아서 드랍 불가)
        SkillEffect,    // 스킬 지속 효과 설명
        Effect, //	자살 없음	몬스터의 스킬
        Origin1, // 유래
        Origin2, // 유래
        Origin3, // 유래
        Origin4, // 유래
        Introduce,  // 소개글
        ResultAttck,//몬스터 결과창 몬스터들 공격력
        ResultHp,   //몬스터 결과창 몬스터들 체력
    }

    public Text Name;
    public Text Value;
    public Type FieldType;
    
    protected MonsterData _monsterData;

    /// <summary>
    /// Caches the monster first because GetValue reads _monsterData, not the argument.
    /// </summary>
    protected virtual void SetMonsterData(MonsterData monsterData)         //몬스터도감에서 몬스터 정보 띄워줌
    {
        _monsterData = monsterData;

        if (null != Name)
        {
            // The label is the enum name itself, so renaming a Type member changes the on-screen
            // text.
            Name.text = FieldType.ToString() + " : ";
        }

        if (null != Value)
        {
            Value.text = GetValue();
        }
    }

    protected virtual void ResetMonsterData()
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
    /// Returns the display string for FieldType, or an empty string when no monster is set or the
    /// field has no case here.
    /// </summary>
    protected string GetValue()                                                                 //몬스터 데이터 포인터 가져옴 
    {
        string value = string.Empty;
        if (null != _monsterData)
        {
            switch (FieldType)
            {
                case Type.Index:
                    {
                        value = _monsterData.Index.ToString();
                    }
                    break;

                case Type.Name:
                    {
                        value = _monsterData.Name.ToString();
                    }
                    break;

                case Type.Class:
                    {
                        value = _monsterData.Class.ToString();
                    }
                    break;

                case Type.Attribute:
                    {
                        value = _monsterData.Attribute.ToString();
                    }
                    break;

                case Type.SkinType:
                    {
                        value = _monsterData.SkinType.ToString();
                    }
                    break;

                case Type.Mat:
                    {
                        value = _monsterData.MultipleAttackCount.ToString();
                    }
                    break;

                case Type.Msa:
                    {
                        value = _monsterData.ContinuousAttackCount.ToString();
                    }
                    break;

                case Type.Hp_s:
                    {
                        value = _monsterData.Hp_s.ToString();
                    }
                    break;

                case Type.Att_s:
                    {
                        value = _monsterData.Attack_s.ToString();
                    }
                    break;

                case Type.Hp_m:
                    {
                        value = _monsterData.Hp_m.ToString();
                    }
                    break;

                case Type.Att_m:
                    {
                        value = _monsterData.Attack_m.ToString();
                    }
                    break;

                case Type.Hp_l:
                    {
                        value = _monsterData.Hp_l.ToString();
                    }
                    break;

                case Type.Att_l:
                    {
                        value = _monsterData.Attack_l.ToString();
                    }
                    break;

                case Type.Hp_o:
                    {
                        value = _monsterData.Hp_o.ToString();
                    }
                    break;

                case Type.Att_o:
                    {
                        value = _monsterData.Attack_o.ToString();
                    }
                    break;

                case Type.Spe:
                    {
                        // Speed is stored as 1, 2, 3 and shown scaled by 100, e.g. 2 becomes
                        // "200".
                        value = (_monsterData.MoveSpeed * 100).ToString();
                    }
                    break;

                case Type.Rat:
                    {
                        value = _monsterData.AttackSpeed.ToString();
                    }
                    break;

                case Type.Ran:
                    {
                        // Range is scaled the same way, e.g. 1.5 shows as "150" and 0.75 as "75".
                        value = (_monsterData.AttackRange * 100).ToString();
                    }
                    break;

                case Type.Tou:
                    {
                        value = _monsterData.Toughness.ToString();
                    }
                    break;

                // AttributeCorrection is read from index 1; the five attributes use indices 1 to
                // 5, so the array needs at least six entries.
                case Type.Fire:
                    {
                        value = _monsterData.AttributeCorrection[1].ToString();
                    }
                    break;

                case Type.Water:
                    {
                        value = _monsterData.AttributeCorrection[2].ToString();
                    }
                    break;

                case Type.Wind:
                    {
                        value = _monsterData.AttributeCorrection[3].ToString();
                    }
                    break;

                case Type.Light:
                    {
                        value = _monsterData.AttributeCorrection[4].ToString();
                    }
                    break;

                case Type.Dark:
                    {
                        value = _monsterData.AttributeCorrection[5].ToString();
                    }
                    break;

                case Type.DropMp:
                    {
                        value = _monsterData.DropMp.ToString();
                    }
                    break;
            }
        }

        return value;
    }
}
