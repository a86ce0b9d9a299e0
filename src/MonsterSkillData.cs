/*
 * Holds the name and two introduction texts of one monster skill, keyed by skill index. SetJson
 * and GetJsonData use the "index", "skill_name", "introduce" and "introduce2" keys, so Name is
 * stored under skill_name rather than name.
 */
using System;
using System.Collections.Generic;

public class MonsterSkillData : BaseData
{
    public MonsterSkillData()
        : base()
    {
    }

    /// <summary>
    /// SkillIndex is the inherited Index under another name, so each skill index identifies one
    /// record.
    /// </summary>
    public int SkillIndex
    {
        get { return Index; }
        set { Index = value; }
    }

    public string Name
    {
        get;
        set;
    }

    public string Introduce
    {
        get;
        set;
    }

    public string Introduce2
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        SkillIndex = Convert.ToInt32(json["index"]);
        Name = Convert.ToString(json["skill_name"]);
        Introduce = Convert.ToString(json["introduce"]);
        Introduce2 = Convert.ToString(json["introduce2"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("index", SkillIndex);
        json.Add("skill_name", Name);
        json.Add("introduce", Introduce);
        json.Add("introduce2", Introduce2);

        return json;
    }
}
