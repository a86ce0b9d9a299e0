/*
 * Holds the MP multiplier for one continue number, keyed by that number kept as the inherited
 * Index.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class StageContinueBonusData : BaseData
{
    public StageContinueBonusData() : base() { }

    public int ContinueNumber { get; set; }
    public float MpMultiple { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["continue_number"]);
        // ContinueNumber is copied from Index once; changing either later does not change the
        // other, and GetJsonData exports ContinueNumber.
        this.ContinueNumber = this.Index;
        MpMultiple = Convert.ToSingle(json["mp_multiple"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("continue_number", this.ContinueNumber);
        result.Add("mp_multiple", this.MpMultiple);

        return result;
    }
}
