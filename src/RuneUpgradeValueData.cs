/*
 * Holds one row of a rune power-band table: a power range, an upgrade stone class and an increase.
 * RuneData.Class scans these rows and casts the matching row's dictionary key to Type_RuneClass,
 * and this row's Index and Class both come from the same "index" value.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class RuneUpgradeValueData : BaseData
{
    public RuneUpgradeValueData() : base() { }

    public Type_RuneClass Class { get; set; }
    public int MinPower { get; set; }
    public int MaxPower { get; set; }
    public Type_UpgradeStone UpgradeStoneClass { get; set; }
    public int Increase { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        Class = (Type_RuneClass)Convert.ToInt32(json["index"]);
        // RuneData treats both bounds as inclusive, so a power equal to MinPower or MaxPower
        // matches this row.
        MinPower = Convert.ToInt32(json["min_power"]);
        MaxPower = Convert.ToInt32(json["max_power"]);
        UpgradeStoneClass = (Type_UpgradeStone)Convert.ToInt32(json["upgrade_stone_class"]);
        Increase = Convert.ToInt32(json["increase"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("index", this.Index);
        result.Add("min_power", this.MinPower);
        result.Add("max_power", this.MaxPower);
        // Class is not exported, since SetJson rebuilds it from "index".
        result.Add("upgrade_stone_class", (int)this.UpgradeStoneClass);
        result.Add("increase", this.Increase);

        return result;
    }
}
