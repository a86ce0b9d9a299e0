/*
 * Holds a book entry with the card class it targets, a name and an introduction text, and copies
 * these with Index to and from a dictionary, using the same keys both ways.
 */
using System;
using System.Collections.Generic;

public class UltimateBookData : BaseData {

    public int TargetCardClass { get; set; }
    public string Name { get; set; }
    public string Introduce { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        TargetCardClass = Convert.ToInt32(json["target_class"]);
        Name = Convert.ToString(json["name"]);
        Introduce = Convert.ToString(json["introduce"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("index", Index);
        dic.Add("target_class", TargetCardClass);
        dic.Add("name", Name);
        dic.Add("introduce", Introduce);

        return dic;
    }

}
