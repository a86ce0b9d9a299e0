/*
 * Maps a monster class to its price. Class is the inherited Index, and both values move to and
 * from the "class" and "price" keys.
 */
using System;
using System.Collections.Generic;

public class MonsterPricePerClassData : BaseData
{
    public MonsterPricePerClassData()
        : base()
    {
    }

    public int Class
    {
        get { return Index; }
        set { Index = value; }
    }

    public int Price
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        // A missing key throws from the dictionary indexer.
        Class = Convert.ToInt32(json["class"]);
        Price = Convert.ToInt32(json["price"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("class", Class);
        json.Add("price", Price);

        return json;
    }
}
