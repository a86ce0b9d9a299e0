/*
 * Holds one price row for a scout type and count, with a price and a medal amount, keyed by its
 * own "index" and written back under the same keys.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class ScoutPricePerCountData : BaseData
{
    public ScoutPricePerCountData() : base() { }

    public Type_Scout ScoutType { get; set; }
    public int Count { get; set; }
    public int Price { get; set; }
    public int Medal { get; set; }


    public override void SetJson(Dictionary<string, object> json)
    {
        // Unlike ScoutData, the index comes from the row itself, so it does not depend on load
        // order.
        Index = Convert.ToInt32(json["index"]);
        // The type round-trips as an integer; the cast does not check that the number names a
        // Type_Scout member.
        ScoutType = (Type_Scout)Convert.ToInt32(json["scout_type"]);
        Count = Convert.ToInt32(json["count"]);
        Price = Convert.ToInt32(json["price"]);
        Medal = Convert.ToInt32(json["medal"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("index", this.Index);
        result.Add("scout_type", (int)this.ScoutType);
        result.Add("count", this.Count);
        result.Add("price", this.Price);
        result.Add("medal", this.Medal);

        return result;
    }
}
