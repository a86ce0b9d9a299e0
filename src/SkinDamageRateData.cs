/*
 * Holds the damage rates of one attack type against normal, soft and hard skins, keyed by the
 * attack type number kept as the inherited Index.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class SkinDamageRateData : BaseData
{
    public SkinDamageRateData() : base() { }

    public Type_Job AttackType { get; set; }
    public List<int> SkinDamageRate { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        this.Index = Convert.ToInt32(json["attack_type"]);
        this.AttackType = (Type_Job)Convert.ToInt32(json["attack_type"]);
        // The list order is fixed at normal, soft, hard, so positions 0, 1 and 2 match those skins
        // and GetJsonData reads them back by the same positions.
        SkinDamageRate = new List<int>();
        SkinDamageRate.Add(Convert.ToInt32(json["normal"]));
        SkinDamageRate.Add(Convert.ToInt32(json["soft"]));
        SkinDamageRate.Add(Convert.ToInt32(json["hard"]));
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("attack_type", (int)this.AttackType);
        // A list with fewer than three entries throws ArgumentOutOfRangeException here.
        result.Add("normal", (int)this.SkinDamageRate[0]);
        result.Add("soft", (int)this.SkinDamageRate[1]);
        result.Add("hard", (int)this.SkinDamageRate[2]);

        return result;
    }
}
