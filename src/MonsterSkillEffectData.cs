/*
 * Holds one row of a per-skill effect table, turning a JSON dictionary into typed integers and
 * back. SetJson and GetJsonData use the same key set, so a row written by GetJsonData reads back
 * into the same property values. The property names and JSON keys are offset by one size step:
 * Big_* maps to "large_*" and Large_* maps to "out_*".
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class MonsterSkillEffectData : BaseData
{
    public MonsterSkillEffectData() : base() { }

    /// <summary>
    /// Reads and writes the inherited Index directly, so SkillId and Index are always the same
    /// number.
    /// </summary>
    public int SkillId { get { return Index; } set { Index = value; } }
    public int SkillDataIndex { get; set; }
    public int Small_1 { get; set; }
    public int Small_2 { get; set; }
    public int Medium_1 { get; set; }
    public int Medium_2 { get; set; }
    public int Big_1 { get; set; }
    public int Big_2 { get; set; }
    public int Large_1 { get; set; }
    public int Large_2 { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        // Every key is read with the indexer, so a missing key throws KeyNotFoundException, and a
        // value Convert.ToInt32 cannot handle throws too.
        SkillId = Convert.ToInt32(json["index"]);
        SkillDataIndex = Convert.ToInt32(json["skill"]);
        Small_1 = Convert.ToInt32(json["small_1"]);
        Medium_1 = Convert.ToInt32(json["medium_1"]);
        // "large_1" goes to Big_1 and "out_1" to Large_1; GetJsonData writes them back under those
        // same keys.
        Big_1 = Convert.ToInt32(json["large_1"]);
        Large_1 = Convert.ToInt32(json["out_1"]);
        Small_2 = Convert.ToInt32(json["small_2"]);
        Medium_2 = Convert.ToInt32(json["medium_2"]);
        Big_2 = Convert.ToInt32(json["large_2"]);
        Large_2 = Convert.ToInt32(json["out_2"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("index", this.SkillId);
        result.Add("skill", this.SkillDataIndex);
        result.Add("small_1", this.Small_1);
        result.Add("medium_1", this.Medium_1);
        result.Add("large_1", this.Big_1);
        result.Add("out_1", this.Large_1);
        result.Add("small_2", this.Small_2);
        result.Add("medium_2", this.Medium_2);
        result.Add("large_2", this.Big_2);
        result.Add("out_2", this.Large_2);

        return result;
    }
}
