/*
 * Holds one monster's base stats and converts them to and from a key-object dictionary. Size and
 * SizeType are linked through the MonsterUpgrade table in LocalDataManager. Setting Size picks the
 * size type whose MinSize to MaxSize range contains it. Setting SizeType sets Size to that type's
 * MinSize, which then reruns the range search. Move speed and attack range are stored divided by
 * 100 and multiplied back when written out. Copy makes a shallow clone but duplicates the
 * attribute correction array, so the copy's array can be changed without affecting the original.
 */
using DG.Tweening.Core;
using System;
using System.Collections.Generic;

public class MonsterData : BaseData
{
    private float _attackRange;
    /// <summary>
    /// Both bonus rates start at 1. Neither SetJson nor GetJsonData reads or writes them, so they
    /// change only through their properties.
    /// </summary>
    private float _attackBonusRate = 1f;
    private float _hpBonusRate = 1f;

    /// <summary>
    /// _size starts at 1 and _sizeType at Small. These defaults are assigned directly, not through
    /// the Size setter, so no table lookup runs on construction, and SetJson does not set Size
    /// either.
    /// </summary>
    public int _size = 1;
    private Type_MonsterSize _sizeType = Type_MonsterSize.Small;

    /// <summary>
    /// Six slots indexed by attribute number, of which SetJson and GetJsonData use slots 1 to 5. A
    /// replacement array needs at least six entries for those methods and at most six for Copy.
    /// </summary>
    private int[] attributeCorrection = new int[6];

    public MonsterData()
        : base()
    {
    }

    public float AttackBonusRate
    {
        get
        {
            return _attackBonusRate;
        }
        set
        {
            _attackBonusRate = value;
        }
    }

    public float HpBonusRate
    {
        get
        {
            return _hpBonusRate;
        }
        set
        {
            _hpBonusRate = value;
        }
    }

    public int Size
    {
        get
        {
            return _size;
        }

        set
        {
            _size = value;

            // sizeType 세팅
            _sizeType = Type_MonsterSize.Small;
            // Each call scans the whole table, and its keys are taken as Type_MonsterSize values.
            // If several ranges contain the size, the last one enumerated wins; if none does, the
            // type stays Small. Example: with a range of 1 to 3 under one key and 4 to 6 under
            // another, a size of 5 picks the second key.
            Dictionary<int, BaseData> dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.MonsterUpgrade);
            foreach(var value_ in dic)
            {
                if ((value_.Value as MonsterUpgradeValueData).MinSize <= _size && (value_.Value as MonsterUpgradeValueData).MaxSize >= _size)
                    _sizeType = (Type_MonsterSize)value_.Key;
            }
       
        }
    }

    public string Name
    {
        get;
        set;
    }

    public int Class
    {
        get;
        set;
    }

    public Type_Attribute Attribute
    {
        get;
        set;
    }

    public string AttributeStr
    {
        get
        {
            return Attribute.ToString();
        }

        set
        {
            // Enum.Parse is case-sensitive here and throws on a name not in Type_Attribute.
            Attribute = (Type_Attribute)Enum.Parse(typeof(Type_Attribute), value);
        }
    }



    public Type_MonsterSize SizeType
    {
        get
        {
            return _sizeType;
        }

        set
        {
            _sizeType = value;
            // Looks up the table row for the new type and assigns its MinSize through Size, so the
            // final _sizeType comes from the range search rather than from the value given. When
            // no row exists, Size is left as it was and the given type is kept.
            MonsterUpgradeValueData data = LocalDataManager.Instance.TryGetData<MonsterUpgradeValueData>(LocalDataManager.Type.MonsterUpgrade, (int)_sizeType);
            if (data != null)
                Size = data.MinSize;
        }
    }

    public string SizeTypeStr
    {
        get
        {
            return _sizeType.ToString();
        }

        set
        {
            // Goes through SizeType, so the table lookup and the Size update run as well.
            SizeType = (Type_MonsterSize)Enum.Parse(typeof(Type_MonsterSize), value);
        }
    }

    public Type_MonsterSkin SkinType
    {
        get;
        set;
    }

    public string SkinTypeStr
    {
        get
        {
            return SkinType.ToString();
        }

        set
        {
            SkinType = (Type_MonsterSkin)Enum.Parse(typeof(Type_MonsterSkin), value);
        }
    }

    public int MultipleAttackCount
    {
        get;
        set;
    }

    public int ContinuousAttackCount
    {
        get;
        set;
    }

    public int Hp
    {
        get
        {
            return 1;
        }
    }

    public int Attack
    {
        get
        {
            return 1;
        }
    }

    public int Hp_s
    {
        get;
        set;
    }

    public int Attack_s
    {
        get;
        set;
    }

    public int Hp_m
    {
        get;
        set;
    }

    public int Attack_m
    {
        get;
        set;
    }

    public int Hp_l
    {
        get;
        set;
    }

    public int Attack_l
    {
        get;
        set;
    }

    public int Hp_o
    {
        get;
        set;
    }

    public int Attack_o
    {
        get;
        set;
    }


    private float _moveSpeed
    {
        get;
        set;
    }

    public float MoveSpeed
    {
        get
        {
            return _moveSpeed;
        }
        set
        {
            // Stored as the given value over 100: a data value of 150 becomes 1.5, and GetJsonData
            // writes (int)(1.5 * 100) = 150 back. Assigning MoveSpeed its own current value
            // divides it by 100 again.
            _moveSpeed = value / 100.0f;
        }
    }

    private float _attackSpeed
    {
        get;
        set;
    }

    public float AttackSpeed
    {
        get
        {
            return _attackSpeed;
        }
        set
        {
            // Stored unscaled, unlike MoveSpeed and AttackRange.
            _attackSpeed = value;
        }
    }

    public float AttackRange
    {
        get
        {
            return _attackRange;
        }

        set
        {
            // Same scale as MoveSpeed: 250 from the data reads back as 2.5.
            _attackRange = value / 100.0f;
        }
    }

    public int Toughness
    {
        get;
        set;
    }

    public int[] AttributeCorrection
    {
        get
        {
            // Hands out the live array, so writes through it change this monster; only Copy makes
            // a separate array.
            return attributeCorrection;
        }

        set
        {
            attributeCorrection = value;
        }
    }

    public int DropMp
    {
        get;
        set;
    }

    public string EffectName
    {
        get;
        set;
    }

    /// <summary>
    /// Attribute and skin type go through their Str setters and so through Enum.Parse. Move speed
    /// and range are read as ints before their setters divide by 100. Every key must be present, or
    /// the indexer throws.
    /// </summary>
    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        Name = Convert.ToString(json["name"]);
        Class = Convert.ToInt32(json["class"]);
        AttributeStr = Convert.ToString(json["attribute"]);
        SkinTypeStr = Convert.ToString(json["skintype"]);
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
        MoveSpeed = Convert.ToInt32(json["spe"]);
        AttackSpeed = Convert.ToSingle(json["rat"]);
        AttackRange = Convert.ToInt32(json["ran"]);
        Toughness = Convert.ToInt32(json["tou"]);
        // Slot 0 is not filled; fire through dark go into slots 1 to 5.
        AttributeCorrection[1] = Convert.ToInt32(json["fire"]);
        AttributeCorrection[2] = Convert.ToInt32(json["water"]);
        AttributeCorrection[3] = Convert.ToInt32(json["wind"]);
        AttributeCorrection[4] = Convert.ToInt32(json["light"]);
        AttributeCorrection[5] = Convert.ToInt32(json["dark"]);
        DropMp = Convert.ToInt32(json["drop_mp"]);
        EffectName = Convert.ToString(json["effect"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("index", Index);
        json.Add("name", Name);
        json.Add("class", Class);
        json.Add("attribute", AttributeStr);
        json.Add("skintype", SkinTypeStr);
        json.Add("mat", MultipleAttackCount);
        json.Add("msa", ContinuousAttackCount);
        json.Add("hp_s", Hp_s);
        json.Add("att_s", Attack_s);
        json.Add("hp_m", Hp_m);
        json.Add("att_m", Attack_m);
        json.Add("hp_l", Hp_l);
        json.Add("att_l", Attack_l);
        json.Add("hp_o", Hp_o);
        json.Add("att_o", Attack_o);
        json.Add("spe", (int)(MoveSpeed * 100.0f));
        json.Add("rat", AttackSpeed);
        json.Add("ran", (int)(AttackRange * 100.0f));
        json.Add("tou", Toughness);
        json.Add("fire", attributeCorrection[1]);
        json.Add("water", attributeCorrection[2]);
        json.Add("wind", attributeCorrection[3]);
        json.Add("light", attributeCorrection[4]);
        json.Add("dark", attributeCorrection[5]);
        json.Add("drop_mp", DropMp);
        json.Add("effect", EffectName);

        return json;
    }

    public MonsterData Copy()
    {
        // MemberwiseClone copies every field, including _size and _sizeType, without running the
        // Size setter. Only attributeCorrection then gets a new array, filled element by element.
        MonsterData data = this.MemberwiseClone() as MonsterData;
        data.attributeCorrection = new int[6];
        for (int i = 0; i < attributeCorrection.Length; i++)
            data.attributeCorrection[i] = attributeCorrection[i];

        return data;
    }
}
