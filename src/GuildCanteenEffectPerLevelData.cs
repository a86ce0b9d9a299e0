/*
 * Maps one guild canteen level to a user HP value, converted to and from the "Lv" and "UserHP"
 * keys.
 */
using System;
using System.Collections.Generic;

public class GuildCanteenEffectPerLevelData : BaseData
{
    public GuildCanteenEffectPerLevelData()
        : base()
    {
    }

    /// <summary>
    /// Level reads and writes the inherited Index, so records are keyed by level.
    /// </summary>
    public int Level
    {
        get { return Index; }
        set { Index = value; }
    }

    public int UserHP
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["Lv"]);
        UserHP = Convert.ToInt32(json["UserHP"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("Lv", Level);
        json.Add("UserHP", UserHP);

        return json;
    }
}
