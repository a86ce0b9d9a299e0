/*
 * Maps one guild clinic level to an HP rate increase. That value is a float read with
 * Convert.ToSingle from "HPRateIncreases" and written back under the same key.
 */
using System;
using System.Collections.Generic;

public class GuildClinicEffectPerLevelData : BaseData
{
    public GuildClinicEffectPerLevelData()
        : base()
    {
    }

    /// <summary>
    /// Level is the inherited Index under another name.
    /// </summary>
    public int Level
    {
        get { return Index; }
        set { Index = value; }
    }

    public float HPRateIncreases
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["Lv"]);
        HPRateIncreases = Convert.ToSingle(json["HPRateIncreases"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("Lv", Level);
        json.Add("HPRateIncreases", HPRateIncreases);

        return json;
    }
}
