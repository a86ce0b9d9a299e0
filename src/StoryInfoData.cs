/*
 * Describes one story entry by its local, area and stage numbers, a display name and a resource
 * name, and converts it to and from a dictionary with matching keys.
 */
using System;
using System.Collections.Generic;

public class StoryInfoData : BaseData
{
    public int Local { get; set; }
    public int Area { get; set; }
    public int Stage { get; set; }
    public string StoryName { get; set; }
    public string ResourceName { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        this.Index = Convert.ToInt32(json["index"]);
        this.Local = Convert.ToInt32(json["local"]);
        this.Area = Convert.ToInt32(json["area"]);
        this.Stage = Convert.ToInt32(json["stage"]);
        // The name is read from "name", and GetJsonData writes it back under "name", not under the
        // property's name.
        this.StoryName = Convert.ToString(json["name"]);
        this.ResourceName = Convert.ToString(json["resource_name"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> dicData = new Dictionary<string, object>();
        dicData.Add("index",this.Index);
        dicData.Add("local", this.Local);
        dicData.Add("area", this.Area);
        dicData.Add("stage", this.Stage);
        dicData.Add("name", this.StoryName);
        dicData.Add("resource_name", this.ResourceName);
         
        return dicData;
    }
}
