/*
 * Holds one popup message: its number, kept as the inherited Index, its text and its PopupType,
 * read from and written to JSON.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class PopupTextData : BaseData
{
    public PopupTextData() : base() { }

    public string Text { get; set; }
    public PopupType Type { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["number"]);
        Text = Convert.ToString(json["text"]);
        // The type goes in and out as an integer, and the cast accepts numbers that name no
        // PopupType member.
        Type = (PopupType)Convert.ToInt32(json["type"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        var result = new Dictionary<string, object>();

        result.Add("number", this.Index);
        result.Add("text", this.Text);
        result.Add("type", (int)this.Type);

        return result;
    }
}
