/*
 * Holds the price of runes of one class, using the class number both as the inherited Index and as
 * the Class enum.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class RunePricePerClassData : BaseData
{
    public RunePricePerClassData() : base() { }

    public Type_RuneClass Class { get; set; }
    public int Price { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["class"]);
        Class = (Type_RuneClass)Convert.ToInt32(json["class"]);
        Price = Convert.ToInt32(json["price"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        // Index is written as "class", which equals the Class number as long as neither was
        // changed after SetJson.
        result.Add("class", this.Index);
        result.Add("price", this.Price);

        return result;
    }
}
