/*
 * Describes one pet monster: static stats read from JSON, plus a per-instance Id, a lock flag
 * saved in PlayerPrefs, and a size that picks which of four stat columns feeds Hp and Attack.
 * Setting Size scans the MonsterUpgrade table from LocalDataManager to derive SizeType, and
 * SetJson sets Size first, so that table must be loaded before SetJson runs. Hp and Attack then
 * pass the chosen base value and the raw size to FormulaManager. Move speed and range are kept as
 * the JSON integer divided by 100 and multiplied back on export. Copy gives each clone its own
 * correction array.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class PetData : BaseData
{
    /// <summary>
    /// Holds the range already divided by 100; see AttackRange.
    /// </summary>
    private float _attackRange;
    /// <summary>
    /// Raw size number; it is public, so writing it directly skips the SizeType lookup done by the
    /// Size setter.
    /// </summary>
    public int _size = 1;
    private Type_MonsterSize _sizeType = Type_MonsterSize.Small;

    public PetData() : base() { }

    /// <summary>
    /// The flag lives in PlayerPrefs under the index followed by the Id and "_Lock", for example
    /// index 12 with Id 345 gives "12345_Lock"; a missing key reads as unlocked.
    /// </summary>
    public override bool Lock
    {
        get
        {
            return 1 == PlayerPrefs.GetInt(Index.ToString() + this.Id.ToString() + "_Lock", 0);
        }
        set
        {
            PlayerPrefs.SetInt(Index.ToString() + this.Id.ToString() + "_Lock", value ? 1 : 0);
        }
    }

    public ulong Id { get; set; }
    public int Size
    {
        get
        {
            return _size;
        }
        set
        {
            _size = value;
            // Resets to Small, then each MonsterUpgrade row whose MinSize..MaxSize range contains
            // the size overwrites it with that row's key. With overlapping ranges the last row in
            // dictionary order wins, and a size in no range stays Small. For example, a row keyed
            // 2 with range 500 to 1500 makes size 1000 give (Type_MonsterSize)2.
            _sizeType = Type_MonsterSize.Small;
            // Every value in this dictionary is cast to MonsterUpgradeValueData, so an entry of
            // any other type throws InvalidCastException.
            var dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.MonsterUpgrade);
            foreach (var data in dic)
            {
                if (((MonsterUpgradeValueData)data.Value).MinSize <= this._size && ((MonsterUpgradeValueData)data.Value).MaxSize >= this._size)
                {
                    _sizeType = (Type_MonsterSize)data.Key;
                }
            }
      	}
    }

    public Type_MonsterSize SizeType
    {
        get
        {
            return _sizeType;
        }
    }

    public string SizeTypeStr { get { return _sizeType.ToString(); } }

    public int Card { get; set; }
    public int Hp
    {
        get
        {
            var defaultHp = 0;
            // Picks the base HP column for the current size type; an enum value outside these four
            // cases leaves the base at 0.
            switch(SizeType)
            {
                case Type_MonsterSize.Small:
                    defaultHp = this.Hp_s;
                    break;
                case Type_MonsterSize.Medium:
                    defaultHp = this.Hp_m;
                    break;
                case Type_MonsterSize.Large:
                    defaultHp = this.Hp_l;
                    break;
                case Type_MonsterSize.Giant:
                    defaultHp = this.Hp_o;
                    break;
            }
            // FormulaManager combines the raw Size with the base value, and the result is cast to
            // int, dropping any fractional part.
            return (int)FormulaManager.GetMonsterHp(Size, defaultHp);
        }
    }

    public int Attack
    {
        get
        {
            var defaultAttack = 0;
            // Same column choice as Hp, using the attack stats.
            switch(SizeType)
            {
                case Type_MonsterSize.Small:
                    defaultAttack = this.Attack_s;
                    break;
                case Type_MonsterSize.Medium:
                    defaultAttack = this.Attack_m;
                    break;
                case Type_MonsterSize.Large:
                    defaultAttack = this.Attack_l;
                    break;
                case Type_MonsterSize.Giant:
                    defaultAttack = this.Attack_o;
                    break;
            }
            return (int)FormulaManager.GetMonsterAttack(Size, defaultAttack);
        }
    }

    public string Name { get; set; }
    public int Class { get; set; }
    public Type_Attribute Attribute { get; set; }
    public string AttributeStr { get { return Attribute.ToString(); } set { Attribute = (Type_Attribute)System.Enum.Parse(typeof(Type_Attribute), value); } }
    public Type_MonsterSkin SkinType { get; set; }
    public string SkinTypeStr { get { return SkinType.ToString(); } set { SkinType = (Type_MonsterSkin)System.Enum.Parse(typeof(Type_MonsterSkin), value); } }

    public int SummonMp { get; set; }
    public int SkillCoolTime { get; set; }

    public int MultipleAttackCount { get; set; }
    public int ContinuousAttackCount { get; set; }

        // Monster Status
    public int Hp_s { get; set; }
    public int Attack_s { get; set; }
    public int Hp_m { get; set; }
    public int Attack_m { get; set; }
    public int Hp_l { get; set; }
    public int Attack_l { get; set; }
    public int Hp_o { get; set; }
    public int Attack_o { get; set; }
    /// <summary>
    /// Private auto-property holding the speed already divided by 100.
    /// </summary>
    float _moveSpeed { get; set; }
    public float MoveSpeed
    {
        get
        {
           return _moveSpeed;
        }
        set
        {
            // Incoming values are scaled down, so a JSON "spe" of 250 is stored as 2.5;
            // GetJsonData multiplies by 100 and truncates, giving 250 back.
            _moveSpeed = value / 100f;
        }
    }

    float _attackSpeed { get; set; }
    public float AttackSpeed
    {
        get
        {
            return _attackSpeed;
        }
        set
        {
            // Unlike MoveSpeed and AttackRange, attack speed is stored unscaled and exported as a
            // float.
            _attackSpeed = value;
        }
    }
    /// <summary>
    /// Same divide-by-100 scaling as MoveSpeed: a "ran" of 150 becomes 1.5.
    /// </summary>
    public float AttackRange { get { return _attackRange; } set { _attackRange = value / 100f; } }
    public int Toughness { get; set; }

    /// <summary>
    /// Six slots indexed by attribute number; SetJson and GetJsonData use only slots 1 to 5, so
    /// slot 0 keeps its default 0 here. An array shorter than six assigned through the setter makes
    /// SetJson throw IndexOutOfRangeException.
    /// </summary>
    private int[] attributeCorrection = new int[6];
    public int[] AttributeCorrection { get { return attributeCorrection; } set { this.attributeCorrection = value; } }

    public int SkillEffect { get; set; }
    public string EffectName { get; set; }

    public string Origin1 { get; set; }
    public string Origin2 { get; set; }
    public string Origin3 { get; set; }
    public string Origin4 { get; set; }
    public string Introduce { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        // Size is set before anything else, so SizeType is derived from the MonsterUpgrade table
        // at load time, and every loaded pet starts at size 1000.
        Size = 1000;
        Index = Convert.ToInt32(json["index"]);
        Name = Convert.ToString(json["name"]);
        Class = Convert.ToInt32(json["class"]);
        // The attribute and skin strings must match enum member names exactly, or Enum.Parse
        // throws ArgumentException.
        AttributeStr = Convert.ToString(json["attribute"]);
        SkinTypeStr = Convert.ToString(json["skintype"]);
        SummonMp = Convert.ToInt32(json["summon_MP"]);
        SkillCoolTime = Convert.ToInt32(json["cooltime"]);
        MultipleAttackCount = Convert.ToInt32(json["mat"]);
        ContinuousAttackCount = Convert.ToInt32(json["msa"]);
        Hp_s = Convert.ToInt32(json["hp_s"]);
        Attack_s = Convert.ToInt32(json["att_s"]);
        Hp_m = Convert.ToInt32(json["hp_m"]);
        Attack_m = Convert.ToInt32(json["att_m"]);
        Hp_l = Convert.ToInt32(json["hp_l"]);
        Attack_l = Convert.ToInt32(json["att_l"]);
        Hp_o = Convert.ToInt32(json["hp_o"]);
        Attack_o = Convert.ToInt32(json["att_o"]);
        // "spe" and "ran" are read as whole numbers and scaled by their setters; "rat" is read as
        // a float.
        MoveSpeed = Convert.ToInt32(json["spe"]);
        AttackSpeed = Convert.ToSingle(json["rat"]);
        AttackRange = Convert.ToInt32(json["ran"]);
        Toughness = Convert.ToInt32(json["tou"]);
        // Corrections go into slots 1 to 5 in fire, water, wind, light, dark order, and
        // GetJsonData reads back the same slots.
        AttributeCorrection[1] = Convert.ToInt32(json["fire"]);
        AttributeCorrection[2] = Convert.ToInt32(json["water"]);
        AttributeCorrection[3] = Convert.ToInt32(json["wind"]);
        AttributeCorrection[4] = Convert.ToInt32(json["light"]);
        AttributeCorrection[5] = Convert.ToInt32(json["dark"]);
        this.SkillEffect = Convert.ToInt32(json["skilleffect"]);
        this.EffectName = Convert.ToString(json["effect"]);
        this.Origin1 = Convert.ToString(json["origin1"]);
        this.Origin2 = Convert.ToString(json["origin2"]);
        this.Origin3 = Convert.ToString(json["origin3"]);
        this.Origin4 = Convert.ToString(json["origin4"]);
        this.Introduce = Convert.ToString(json["introduce"]);
    }

    /// <summary>
    /// Size, Id and Card are not written, so an exported row reloads with size 1000 and default Id
    /// and Card.
    /// </summary>
    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("index", Index);
        result.Add("name", Name);
        result.Add("class", Class);
        result.Add("attribute", AttributeStr);
        result.Add("skintype", SkinTypeStr);
        result.Add("summon_MP", SummonMp);
        result.Add("cooltime", SkillCoolTime);
        result.Add("mat", MultipleAttackCount);
        result.Add("msa", ContinuousAttackCount);
        result.Add("hp_s", Hp_s);
        result.Add("att_s", Attack_s);
        result.Add("hp_m", Hp_m);
        result.Add("att_m", Attack_m);
        result.Add("hp_l", Hp_l);
        result.Add("att_l", Attack_l);
        result.Add("hp_o", Hp_o);
        result.Add("att_o", Attack_o);
        // Speed and range are scaled back up by 100 and truncated to int, so a value that had a
        // fraction before scaling loses it.
        result.Add("spe", (int)(MoveSpeed * 100.0f));
        result.Add("rat", AttackSpeed);
        result.Add("ran", (int)(AttackRange * 100.0f));
        result.Add("tou", Toughness);
        result.Add("fire", attributeCorrection[1]);
        result.Add("water", attributeCorrection[2]);
        result.Add("wind", attributeCorrection[3]);
        result.Add("light", attributeCorrection[4]);
        result.Add("dark", attributeCorrection[5]);
        result.Add("skilleffect", SkillEffect);
        result.Add("effect", EffectName);
        result.Add("origin1", Origin1);
        result.Add("origin2", Origin2);
        result.Add("origin3", Origin3);
        result.Add("origin4", Origin4);
        result.Add("introduce", Introduce);

        return result;
    }

    public PetData Copy()
    {
        // MemberwiseClone copies field values, so without the next step the clone would share the
        // correction array with this pet.
        var copy = this.MemberwiseClone() as PetData;
        copy.attributeCorrection = new int[6];
        // The element copy keeps the values but lets later edits to either pet's corrections stay
        // separate.
        for (int i = 0;i<this.attributeCorrection.Length;i++)
        {
            copy.attributeCorrection[i] = this.attributeCorrection[i];
        }
        return copy;
    }
}
