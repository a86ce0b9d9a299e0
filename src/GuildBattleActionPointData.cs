/*
 * Stores the gp cost and earned cp of one guild battle action, keyed by the action number. Both
 * are converted to and from a dictionary under "action", "cost_gp" and "earned_cp".
 */
using System;
using System.Collections.Generic;

public class GuildBattleActionPointData : BaseData
{
    /// <summary>
    /// Action is a plain int and is not checked against these values by SetJson or GetJsonData.
    /// </summary>
    public enum Type_GuildBattleAction
    {
        Attack = 1,

        Pray = 2,

        Support = 3,
    }

    public GuildBattleActionPointData()
        : base()
    {
    }

    /// <summary>
    /// Alias for the inherited Index, so each action number identifies one record.
    /// </summary>
    public int Action
    {
        get { return Index; }
        set { Index = value; }
    }

    public int Cost_gp
    {
        get;
        set;
    }

    public int Earned_cp
    {
        get;
        set;
    }

    public override void SetJson(Dictionary<string, object> json)
    {
        Action = Convert.ToInt32(json["action"]);
        Cost_gp = Convert.ToInt32(json["cost_gp"]);
        Earned_cp = Convert.ToInt32(json["earned_cp"]);
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("action", Action);
        json.Add("cost_gp", Cost_gp);
        json.Add("earned_cp", Earned_cp);

        return json;
    }
}
