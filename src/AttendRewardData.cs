/*
 * Converts one attendance reward record between a JSON-style dictionary and typed properties.
 * SetJson reads six integer fields by fixed keys, and GetJsonData writes the same six fields back
 * under the same keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttendRewardData : BaseData
{
    /// <summary>
    /// Shared by every instance and never reset, so each loaded record gets the next number in load
    /// order.
    /// </summary>
    private static int _attendindex = 0;

    public int Month { get; set; }
    public int Days { get; set; }
    public Type_ItemType ItemType { get; set; }
    public int ItemCode { get; set; }
    public int ItemValue { get; set; }
    public int ItemCount { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        // Index comes from the load counter, not from the JSON, and GetJsonData does not write it
        // back. A missing key throws KeyNotFoundException.
        Index = _attendindex++;
        Month = Convert.ToInt32(json["month"]);
        Days = Convert.ToInt32(json["days"]);
        ItemType = (Type_ItemType)Convert.ToInt32(json["item_type"]);
        ItemCode = Convert.ToInt32(json["item_code"]);
        ItemValue = Convert.ToInt32(json["item_value"]);
        ItemCount = Convert.ToInt32(json["item_count"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add("month", Month);
        json.Add("days", Days);
        json.Add("item_type", (int)ItemType);
        json.Add("item_code", ItemCode);
        json.Add("item_value", ItemValue);
        json.Add("item_count", ItemCount);

        return json;
    }
}
