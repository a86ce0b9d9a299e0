/*
 * Describes a card list offered in medal exchange, with its card type and a start and end date
 * kept as plain strings. SetJson and GetJsonData use the same keys, with card_list moving between
 * an int[] and a List<int>.
 */
using System;
using System.Collections.Generic;

public class MedalExchangeCardListData : BaseData
{
    public MedalExchangeCardListData()
        : base()
    {
    }

    /// <summary>
    /// CardExchangeIndex is the inherited Index under another name.
    /// </summary>
    public int CardExchangeIndex
    {
        get { return Index; }
        set { Index = value; }
    }

    public int CardType
    {
        get;
        set;
    }

    public List<int> CardList
    {
        get;
        set;
    }

    public string StartDate
    {
        get;
        set;
    }

    public string EndDate
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        CardExchangeIndex = Convert.ToInt32(json["index"]);
        CardType = Convert.ToInt32(json["type"]);
        // The value must be an int[]. Another type makes the cast throw, and null makes the List
        // constructor throw.
        CardList = new List<int>((int[])json["card_list"]);
        StartDate = Convert.ToString(json["start_date"]);
        EndDate = Convert.ToString(json["end_date"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("index", CardExchangeIndex);
        json.Add("type", CardType);
        json.Add("card_list", CardList.ToArray());
        json.Add("start_date", StartDate);
        json.Add("end_date", EndDate);

        return json;
    }
}
