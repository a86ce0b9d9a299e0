/*
 * Describes one rune: static fields read from JSON, plus a per-instance Id, Power, Card and a lock
 * flag kept in PlayerPrefs. Its class is recomputed from Power on each read of Class by scanning
 * the RuneUpgrade table in LocalDataManager, so that table must be loaded before Class or ClassStr
 * is read, including inside GetJsonData. PowerRate turns Power into a fraction, and Copy makes a
 * shallow clone.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class RuneData : BaseData
{
    /// <summary>
    /// Holds the last class; the Class getter overwrites it on every read, so a value stored here
    /// or through the setter lasts only until the next read.
    /// </summary>
    public Type_RuneClass _class;
    public RuneData() : base() { }

    public ulong Id { get; set; }
    public int Power { get; set; }
    public int Card { get; set; }
    /// <summary>
    /// Uses the same key scheme as PetData: index, Id and "_Lock" joined, with a missing key
    /// reading as unlocked.
    /// </summary>
    public override bool Lock
    {
        get
        {
            return 1 == UnityEngine.PlayerPrefs.GetInt(Index.ToString() + this.Id.ToString() + "_Lock", 0);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt(Index.ToString() + this.Id.ToString() + "_Lock", value ? 1 : 0);
        }
    }
    public string Name { get; set; }
    public Type_RuneClass Class
    {
        get
        {
            // Starts at Common, and each RuneUpgrade row whose MinPower..MaxPower range contains
            // Power replaces it with the row's key; with overlapping ranges the last row in
            // dictionary order wins, and a Power covered by no row stays Common.
            _class = Type_RuneClass.Common;
            var dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.RuneUpgrade);
            foreach (var data in dic)
            {
                if (((RuneUpgradeValueData)data.Value).MinPower <= this.Power && ((RuneUpgradeValueData)data.Value).MaxPower >= this.Power)
                {
                    _class = (Type_RuneClass)data.Key;
                }
            }
            return _class;
        }
        set
        {
            // The stored value is replaced on the next read of Class, which derives the class from
            // Power instead.
            _class = value;
        }
    }
    /// <summary>
    /// Parsing still requires a valid Type_RuneClass name, or Enum.Parse throws ArgumentException.
    /// </summary>
    public string ClassStr { get { return Class.ToString(); } set { Class = (Type_RuneClass)System.Enum.Parse(typeof(Type_RuneClass), value); } }
    public Type_Attribute Attribute { get; set; }
    public string AttributeStr { get { return Attribute.ToString(); } set { Attribute = (Type_Attribute)System.Enum.Parse(typeof(Type_Attribute), value); } }
    public Type_Job EquipEnableJob { get; set; }
    public string EquipEnableJobStr { get { return EquipEnableJob.ToString(); } set { EquipEnableJob = (Type_Job)System.Enum.Parse(typeof(Type_Job), value); } }
    public float Min { get; set; }
    public float Max { get; set; }
    /// <summary>
    /// Power divided by 100000 as a float, for example 50000 gives 0.5.
    /// </summary>
    public float PowerRate { get { return Power / 100000f; } }
    public Type_RuneSkill RuneSkill { get; set; }
    /// <summary>
    /// Exposes RuneSkill as its integer value for JSON; any int casts, whether or not it names a
    /// member.
    /// </summary>
    public int RuneSkillNumber { get { return (int)RuneSkill; } set { RuneSkill = (Type_RuneSkill)value; } }
    public string Introduce { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        // Id, Power and Card are not read here, so they keep their defaults until other code sets
        // them.
        Index = Convert.ToInt32(json["index"]);
        Name = Convert.ToString(json["name"]);
        ClassStr = Convert.ToString(json["class"]);
        AttributeStr = Convert.ToString(json["attribute"]);
        EquipEnableJobStr = Convert.ToString(json["equip"]);
        Min = Convert.ToSingle(json["min"]);
        Max = Convert.ToSingle(json["max"]);
        RuneSkillNumber = Convert.ToInt32(json["rune_skill"]);
        Introduce = Convert.ToString(json["introduce"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("index", this.Index);
        result.Add("name", this.Name);
        // ClassStr goes through the Class getter, so the exported class is the one derived from
        // the current Power, not the one read in.
        result.Add("class", this.ClassStr);
        result.Add("attribute", this.AttributeStr);
        result.Add("equip", this.EquipEnableJobStr);
        result.Add("min", this.Min);
        result.Add("max", this.Max);
        result.Add("rune_skill", this.RuneSkillNumber);
        result.Add("introduce", this.Introduce);

        return result;
    }

    public RuneData Copy()
    {
        // Shallow copy: value fields are duplicated and the reference fields are strings, so
        // assigning new values on the clone leaves this rune unchanged.
        var copy = this.MemberwiseClone() as RuneData;
        return copy;
    }
}
