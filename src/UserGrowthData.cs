using System;
using System.Collections.Generic;

/// <summary>
/// The experience range of a player level, from MinExp to MaxExp. Level is stored in Index.
/// </summary>
public class UserGrowthData : BaseData
{
    public UserGrowthData()
        : base()
    {
    }

    public int Level
    {
        get { return Index; }
        set { Index = value; }
    }

    public int MinExp
    {
        get;
        set;
    }

    public int MaxExp
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["lv"]);
        MinExp = Convert.ToInt32(json["min_exp"]);
        MaxExp = Convert.ToInt32(json["max_exp"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("lv", Level);
        json.Add("min_exp", MinExp);
        json.Add("max_exp", MaxExp);

        return json;
    }
}
