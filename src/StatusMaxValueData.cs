/*
 * Holds the maximum values of the status stats and converts them to and from a dictionary. Keys
 * use capitalized names. The five element values are stored under "Max"-prefixed keys (MaxFire,
 * MaxWater and so on), while the properties drop that prefix. Both methods use the same keys.
 */
using System;
using System.Collections.Generic;

public class StatusMaxValueData : BaseData
{
    public int Hp { get; set; }
    public int Attack { get; set; }
    public int Speed { get; set; }

    public float Rate { get; set; }
    public int Range { get; set; }

    public int Toughness { get; set; }
    public int Fire { get; set; }
    public int Water { get; set; }
    public int Wind { get; set; }
    public int Light { get; set; }
    public int Dark { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Hp = Convert.ToInt32(json["Hp"]);
        Attack = Convert.ToInt32(json["Attack"]);
        Speed = Convert.ToInt32(json["Speed"]);

        // Rate is the only value read as a float; the others go through Convert.ToInt32, which
        // rounds a fractional source value to the nearest integer (ties go to the even number)
        // instead of truncating it.
        Rate = Convert.ToSingle(json["Rate"]);
        Range = Convert.ToInt32(json["Range"]);

        Toughness = Convert.ToInt32(json["Toughness"]);
        Fire = Convert.ToInt32(json["MaxFire"]);
        Water = Convert.ToInt32(json["MaxWater"]);
        Wind = Convert.ToInt32(json["MaxWind"]);
        Light = Convert.ToInt32(json["MaxLight"]);
        Dark = Convert.ToInt32(json["MaxDark"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("Hp", Hp);
        dic.Add("Attack", Attack);
        dic.Add("Speed", Speed);

        dic.Add("Rate", Rate);
        dic.Add("Range", Range);

        dic.Add("Toughness", Toughness);
        dic.Add("MaxFire", Fire);
        dic.Add("MaxWater", Water);
        dic.Add("MaxWind", Wind);
        dic.Add("MaxLight", Light);
        dic.Add("MaxDark", Dark);

        return dic;
    }
}
