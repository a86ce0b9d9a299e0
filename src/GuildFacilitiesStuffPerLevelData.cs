/*
 * Gives the range of stuff that belongs to one guild facility level, keyed by level through the
 * inherited Index. The values are converted to and from the "lv", "min_stuff" and "max_stuff"
 * keys.
 */
using System;
using System.Collections.Generic;

public class GuildFacilitiesStuffPerLevelData : BaseData
{
    public GuildFacilitiesStuffPerLevelData()
        : base()
    {
    }

    public int Level
    {
        get { return Index; }
        set { Index = value; }
    }

    /// <summary>
    /// MinStuff and MaxStuff are stored as read; this class does not check that min is below max or
    /// that ranges of different levels don't overlap.
    /// </summary>
    public int MinStuff
    {
        get;
        set;
    }

    public int MaxStuff
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["lv"]);
        MinStuff = Convert.ToInt32(json["min_stuff"]);
        MaxStuff = Convert.ToInt32(json["max_stuff"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("lv", Level);
        json.Add("min_stuff", MinStuff);
        json.Add("max_stuff", MaxStuff);

        return json;
    }
}
