/*
 * Holds the range of group counts and summon delays for a monster group, and copies them to and
 * from a dictionary keyed by snake_case names.
 */
using System;
using System.Collections.Generic;

public class StageMonsterGroupData : BaseData
{
    public int GroupCountMin { get; set; }
    public int GroupCountMax { get; set; }
    public float SummonDelayMin { get; set; }
    public float SummonDelayMax { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        this.GroupCountMin = Convert.ToInt32(json["group_count_min"]);
        this.GroupCountMax = Convert.ToInt32(json["group_count_max"]);
        // Convert.ToSingle keeps the fractional part of the value, so a delay of 1.5
        // is stored as 1.5.
        this.SummonDelayMin = Convert.ToSingle(json["summon_delay_min"]);
        this.SummonDelayMax = Convert.ToSingle(json["summon_delay_max"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> dicData = new Dictionary<string, object>();
        dicData.Add("group_count_min", this.GroupCountMin);
        dicData.Add("group_count_max", this.GroupCountMax);
        // Delays are written as float values, so reading them back through Convert.ToSingle gives
        // the same numbers.
        dicData.Add("summon_delay_min", this.SummonDelayMin);
        dicData.Add("summon_delay_max", this.SummonDelayMax);
         
        return dicData;
    }

}
