/*
 * Maps one guild gym level to an attack rate increase, converted to and from the "Lv" and
 * "AttackRateIncreases" keys; Level is stored in the inherited Index.
 */
using System;
using System.Collections.Generic;

public class GuildGymEffectPerLevelData : BaseData
{
    public GuildGymEffectPerLevelData()
        : base()
    {
    }

    public int Level
    {
        get { return Index; }
        set { Index = value; }
    }

    /// <summary>
    /// Read with Convert.ToSingle, so an integer value in the data becomes a float.
    /// </summary>
    public float AttackRateIncreases
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["Lv"]);
        AttackRateIncreases = Convert.ToSingle(json["AttackRateIncreases"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("Lv", Level);
        json.Add("AttackRateIncreases", AttackRateIncreases);
        
        return json;
    }
}
