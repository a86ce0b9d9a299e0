/*
 * Holds the text for one mailbox type: "type" is stored in the inherited Index and "text" in Text,
 * and GetJsonData writes both back unchanged.
 */
using System;
using System.Collections.Generic;

public class MailboxTextData : BaseData
{
    public MailboxTextData() : base()
    {
    }

    public string Text
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["type"]);
        Text = Convert.ToString(json["text"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("type", Index);
        json.Add("text", Text);

        return json;
    }
}
