/*
 * Gives the medal price for one exchange category and class, converted to and from the "index",
 * "category", "class" and "price" keys.
 */
using System;
using System.Collections.Generic;

public class MedalExchangePriceData : BaseData
{
    public MedalExchangePriceData()
        : base()
    {
    }

    public Type_MedalExchange_Category Category
    {
        get;
        set;
    }

    public int Class
    {
        get;
        set;
    }

    public int Price
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        // The category number is cast to the enum without checking that it is defined. GetJsonData
        // writes it back as the same int, so an unknown number round-trips unchanged.
        Category = (Type_MedalExchange_Category)Convert.ToInt32(json["category"]);
        Class = Convert.ToInt32(json["class"]);
        Price = Convert.ToInt32(json["price"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("index", Index);
        json.Add("category", (int)Category);
        json.Add("class", Class);
        json.Add("price", Price);

        return json;
    }
}
