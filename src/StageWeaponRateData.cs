/*
 * Holds one row of per-weapon-type rates as seven public float fields plus Index, read from and
 * written to a dictionary whose keys are the lowercase weapon names.
 */
using System;
using System.Collections.Generic;

public class StageWeaponRateData : BaseData {

    public float Slash;
    public float Pierce;
    public float Impact;
    public float Bow;
    public float Gun;
    public float Magic;
    public float Healer;

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        // Each rate goes through Convert.ToSingle, so both integer and fractional source values
        // become floats.
        Slash = Convert.ToSingle(json["slash"]);
        Pierce = Convert.ToSingle(json["pierce"]);
        Impact = Convert.ToSingle(json["impact"]);
        Bow = Convert.ToSingle(json["bow"]);
        Gun = Convert.ToSingle(json["gun"]);
        Magic = Convert.ToSingle(json["magic"]);
        Healer = Convert.ToSingle(json["healer"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("index", Index);
        dic.Add("slash", Slash);
        dic.Add("pierce", Pierce);
        dic.Add("impact", Impact);
        dic.Add("bow", Bow);
        dic.Add("gun", Gun);
        dic.Add("magic", Magic);
        dic.Add("healer", Healer);

        return dic;
    }
}
