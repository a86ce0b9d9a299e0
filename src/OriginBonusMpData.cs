/*
 * Maps a count to an MP bonus as one JSON row, with the count kept in the inherited Index.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class OriginBonusMpData : BaseData
{
    public OriginBonusMpData() : base() { }

    /// <summary>
    /// Aliases Index, so "count" acts as the row's index and no separate "index" key is read or
    /// written.
    /// </summary>
    public int Count { get { return Index; } set { Index = value; } }
    public int Bonus { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Count = Convert.ToInt32(json["count"]);
        Bonus = Convert.ToInt32(json["bonus"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("count", this.Count);
        result.Add("bonus", this.Bonus);

        return result;
    }
}
