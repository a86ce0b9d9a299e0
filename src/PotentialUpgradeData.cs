/*
 * Holds one level row of an upgrade table, with the MP cost and MP gain rate for that level, keyed
 * by the level kept in the inherited Index.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class PotentialUpgradeData : BaseData
{
    public PotentialUpgradeData() : base() { }

    /// <summary>
    /// Aliases Index, so "level" acts as the row's index and no "index" key is read or written.
    /// </summary>
    public int Level { get { return Index; } set { Index = value; } }
    public int CostMp { get; set; }
    public float GainMpRate { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Level = Convert.ToInt32(json["level"]);
        CostMp = Convert.ToInt32(json["mp"]);
        // Read as float, so fractional rates keep their fraction, and GetJsonData writes it back
        // as a float.
        GainMpRate = Convert.ToSingle(json["mp_gain_rate"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("level", this.Level);
        result.Add("mp", this.CostMp);
        result.Add("mp_gain_rate", this.GainMpRate);

        return result;
    }
}
