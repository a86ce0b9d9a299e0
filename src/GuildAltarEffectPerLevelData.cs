/*
 * Maps one guild altar level to its MP bonus, read from and written to the "Lv" and "MpBonus"
 * keys.
 */
using System;
using System.Collections.Generic;

public class GuildAltarEffectPerLevelData : BaseData
{
    public GuildAltarEffectPerLevelData()
        : base()
    {
    }

    /// <summary>
    /// Level is an alias for the inherited Index, so setting one changes the other, and the data is
    /// keyed by level.
    /// </summary>
    public int Level
    {
        get { return Index; }
        set { Index = value; }
    }

    public int MpBonus
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["Lv"]);
        MpBonus = Convert.ToInt32(json["MpBonus"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("Lv", Level);
        json.Add("MpBonus", MpBonus);

        return json;
    }
}
