/*
 * Holds a single integer read from and written back under the base_value key; Index stays at its
 * default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardBonusMpBaseValueData : BaseData
{
    public int BaseValue { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        BaseValue = Convert.ToInt32(json["base_value"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add("base_value", BaseValue);

        return json;
    }
}
