/*
 * Holds one numbered log text. SetJson puts the "number" key into the inherited Index and "text"
 * into Text, and GetJsonData writes both back under the same keys.
 */
using System;
using System.Collections.Generic;

public class LogTextData : BaseData
{
    public LogTextData()
        : base()
    {
    }

    public string Text
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["number"]);
        Text = Convert.ToString(json["text"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("number", Index);
        json.Add("text", Text);

        return json;
    }
}
