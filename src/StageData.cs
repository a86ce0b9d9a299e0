/*
 * Holds one stage's table row: its location numbers and names, difficulty, wave indices, costs,
 * rewards and three drop tables. SetJson fills it from a parsed dictionary, and GetJsonData builds
 * a dictionary with the same keys, so one method's output can be read by the other. Each drop
 * table is kept as two parallel lists, one of item indices and one of per-item probabilities. The
 * lists are split apart on read and zipped back into pairs on write.
 */
using System;
using System.Collections.Generic;

public class StageData : BaseData {

    public bool FistPlay { get; set; }
    public int Local { get; set; }
    public int Area { get; set; }
    public int Stage { get; set; }
    public Type_StageDifficultyLevelIndex DifficultyIndex { get; set; }
    public string LocalName { get; set; }
    public string AreaName { get; set; }
    public string StageName { get; set; }
    public List<int> WaveList { get; set; }
    
    public int UseBp { get; set; }
    public int Exp { get; set; }

    public int Gold { get; set; }
    public int Stuff { get; set; }
    public int DropMonsterProbability { get; set; }
    public int DropRuneProbability { get; set; }
    public int DropUpgradeStoneProbability { get; set; }
    public List<int> DropMonsterList { get; set; }
    public List<int> DropRuneList { get; set; }
    public List<int> DropUpgradeStoneList { get; set; }

    public List<int> DropMonsterProbabilityList { get; set; }
    public List<int> DropRuneProbabilityList { get; set; }
    public List<int> DropUpgradeStoneProbabilityList { get; set; }

    public Type_Attribute Attribute { get; set; }

    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        Local = Convert.ToInt32(json["local"]);
        LocalName = Convert.ToString(json["local_name"]);
        Area = Convert.ToInt32(json["area"]);
        AreaName = Convert.ToString(json["area_name"]);
        Stage = Convert.ToInt32(json["stage"]);
        StageName = Convert.ToString(json["stage_name"]);
        // The difficulty arrives as an integer and is cast straight to the enum, so a number with
        // no named member is still stored as is.
        DifficultyIndex = (Type_StageDifficultyLevelIndex)Convert.ToInt32(json["difficulty"]);
        // The value must be exactly an int[]; any other array or list type makes the cast throw
        // InvalidCastException instead of converting.
        WaveList = new List<int>( (int[])json["wave_list"] );
        // The attribute is stored by its enum name, and Enum.Parse throws ArgumentException for a
        // name that matches no member; GetJsonData writes Attribute.ToString(), so the round trip
        // gives a parsable name.
        Attribute = (Type_Attribute)Enum.Parse(typeof(Type_Attribute), Convert.ToString(json["attribute"]));
        UseBp = Convert.ToInt32(json["use_bp"]);
        Exp = Convert.ToInt32(json["exp"]);
        Gold = Convert.ToInt32(json["gold"]);
        Stuff = Convert.ToInt32(json["stuff"]);
        DropMonsterProbability = Convert.ToInt32(json["drop_monster_probability"]);

        // Each drop list is recreated before reading, so a second SetJson replaces the old entries
        // rather than appending to them.
        DropMonsterList = new List<int>();
        DropMonsterProbabilityList = new List<int>();
        // Each row is a pair: element 0 is the monster index and element 1 its probability, e.g.
        // [[101,30],[102,70]] gives DropMonsterList {101,102} and DropMonsterProbabilityList
        // {30,70}. A value that is not an int[][] becomes null through "as" and leaves both lists
        // empty, but a missing key still throws KeyNotFoundException.
        int[][] dropMonsterList = json["drop_monster_list"] as int[][];
        if (dropMonsterList != null)
        {
            for (int i = 0; i < dropMonsterList.Length; i++)
            {
                DropMonsterList.Add(dropMonsterList[i][0]);
                DropMonsterProbabilityList.Add(dropMonsterList[i][1]);
            }
        }
        DropRuneProbability = Convert.ToInt32(json["drop_rune_probability"]);

        DropRuneList = new List<int>();
        DropRuneProbabilityList = new List<int>();
        int[][] dropRuneList = json["drop_rune_list"] as int[][];
        if (dropRuneList != null)
        {
            for (int i = 0; i < dropRuneList.Length; i++)
            {
                DropRuneList.Add(dropRuneList[i][0]);
                DropRuneProbabilityList.Add(dropRuneList[i][1]);
            }
        }
        // The key here is "drop_upgrade_probability", not the property name, and GetJsonData
        // writes under the same key.
        DropUpgradeStoneProbability = Convert.ToInt32(json["drop_upgrade_probability"]);

        DropUpgradeStoneList = new List<int>();
        DropUpgradeStoneProbabilityList = new List<int>();
        int[][] dropUpgradeList = json["drop_upgrade_list"] as int[][];
        if (dropUpgradeList != null)
        {
            for (int i = 0; i < dropUpgradeList.Length; i++)
            {
                DropUpgradeStoneList.Add(dropUpgradeList[i][0]);
                DropUpgradeStoneProbabilityList.Add(dropUpgradeList[i][1]);
            }
        }
    }

    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("index", Index);
        dic.Add("local", Local);
        dic.Add("local_name", LocalName);
        dic.Add("area", Area);
        dic.Add("area_name", AreaName);
        dic.Add("stage", Stage);
        dic.Add("stage_name", StageName);
        dic.Add("difficulty", (int)DifficultyIndex);
        // The waves are written as an int[], the type SetJson casts them to.
        dic.Add("wave_list", WaveList.ToArray());
        dic.Add("attribute", Attribute.ToString());
        dic.Add("use_bp", UseBp);
        dic.Add("exp", Exp);
        dic.Add("gold", Gold);
        dic.Add("stuff", Stuff);
        dic.Add("drop_monster_probability", DropMonsterProbability);

        // Pairs are rebuilt by position from the two parallel lists, so each probability list must
        // be at least as long as its index list, or the lookup throws ArgumentOutOfRangeException;
        // an empty index list gives an empty array.
        int[][] dropMonsterList = new int[DropMonsterList.Count][];
        for (int i = 0; i < DropMonsterList.Count; i++)
        {
            dropMonsterList[i] = new int[2];
            dropMonsterList[i][0] = DropMonsterList[i];
            dropMonsterList[i][1] = DropMonsterProbabilityList[i];
        }
        dic.Add("drop_monster_list", dropMonsterList);

        dic.Add("drop_rune_probability", DropRuneProbability);

        int[][] dropRuneList = new int[DropRuneList.Count][];
        for (int i = 0; i < DropRuneList.Count; i++)
        {
            dropRuneList[i] = new int[2];
            dropRuneList[i][0] = DropRuneList[i];
            dropRuneList[i][1] = DropRuneProbabilityList[i];
        }
        dic.Add("drop_rune_list", dropRuneList);

        dic.Add("drop_upgrade_probability", DropUpgradeStoneProbability);

        int[][] dropUpgradeStoneList = new int[DropUpgradeStoneList.Count][];
        for (int i = 0; i < DropUpgradeStoneList.Count; i++)
        {
            dropUpgradeStoneList[i] = new int[2];
            dropUpgradeStoneList[i][0] = DropUpgradeStoneList[i];
            dropUpgradeStoneList[i][1] = DropUpgradeStoneProbabilityList[i];
        }
        dic.Add("drop_upgrade_list", dropUpgradeStoneList);

        return dic;
    }
}
