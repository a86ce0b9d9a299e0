/*
 * Holds one scout entry with its type, check number, probability and card list. Entries carry no
 * index in JSON, so each gets the next number from a static counter as its Index.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class ScoutData : BaseData
{
    public ScoutData() : base() { }

    /// <summary>
    /// Shared by every instance and never reset here, so loading ten entries twice gives indices 0
    /// to 9 and then 10 to 19.
    /// </summary>
    static int _localIndex = 0;

    public Type_Scout ScoutType { get; set; }
    public int ScoutCheckNumber { get; set; }
    public int Probability { get; set; }
    public List<int> CardList { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        // Post-increment, so the first entry parsed gets 0.
        Index = _localIndex++;
        ScoutType = (Type_Scout)Convert.ToInt32(json["scout_type"]);
        ScoutCheckNumber = Convert.ToInt32(json["scout_check_number"]);
        Probability = Convert.ToInt32(json["probability"]);
        // "card_list" must be an int[]; any other type throws InvalidCastException.
        CardList = new List<int>((int[])json["card_list"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        // Index is not exported, since SetJson assigns it from the counter.
        result.Add("scout_type", (int)this.ScoutType);
        result.Add("scout_check_number", this.ScoutCheckNumber);
        result.Add("probability", this.Probability);
        result.Add("card_list", this.CardList);

        return result;
    }
}
