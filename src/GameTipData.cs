/*
 * Holds a list of tip strings: SetJson copies the string[] under "list" into TipList, and
 * GetJsonData puts TipList back under that key.
 */
using System.Collections.Generic;

public class GameTipData : BaseData
{
    public GameTipData()
        : base()
    {
    }

    public List<string> TipList
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        TipList = new List<string>((string[])json["list"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("list", TipList);

        return json;
    }
}
