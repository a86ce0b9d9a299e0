/*
 * Holds one row of a monster size-band table: an inclusive size range from MinSize to MaxSize, an
 * upgrade stone class and an increase, read from and written to a JSON dictionary. PetData.Size
 * scans these rows and casts their dictionary keys to Type_MonsterSize.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class MonsterUpgradeValueData : BaseData
{
    public MonsterUpgradeValueData() : base() { }

    public Type_MonsterSize Size { get; set; }
    public int MinSize { get; set; }
    public int MaxSize { get; set; }
    public Type_UpgradeStone UpgradeStoneClass { get; set; }
    public int Increase { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        // Size comes from the same "index" value as Index, so no separate size key is read or
        // written; the enum cast does not check that the number names a defined member.
        Size = (Type_MonsterSize)Convert.ToInt32(json["index"]);
        MinSize = Convert.ToInt32(json["min_size"]);
        MaxSize = Convert.ToInt32(json["max_size"]);
        UpgradeStoneClass = (Type_UpgradeStone)Convert.ToInt32(json["upgrade_stone_class"]);
        Increase = Convert.ToInt32(json["increase"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("index", Index);
        result.Add("min_size", MinSize);
        result.Add("max_size", MaxSize);
        // The enum is written as its integer value so SetJson can cast it straight back.
        result.Add("upgrade_stone_class", (int)UpgradeStoneClass);
        result.Add("increase", Increase);

        return result;
    }
}
