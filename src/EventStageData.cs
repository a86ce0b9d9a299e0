/*
 * Holds one event stage's settings and rewards and converts them to and from a key-object
 * dictionary. SetJson fills each property from a fixed key. Each of the four drop tables arrives
 * as an array of [id, probability] pairs, and SetJson splits it into an id list and a parallel
 * probability list. GetJsonData zips those lists back into pairs under the same keys, so a key
 * renamed in one method must be renamed in the other. The constructor does not create any of the
 * lists, so GetJsonData needs SetJson or the list setters to run first.
 */
using System;
using System.Collections.Generic;

public class EventStageData : BaseData
{
    public EventStageData()
        : base()
    {
    }

    public int EventId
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

    public int LocalIndex
    {
        get;
        set;
    }

    public Type_StageDifficultyLevelIndex DifficultyIndex
    {
        get;
        set;
    }

    public List<int> WaveList
    {
        get;
        set;
    }

    public Type_Attribute Attribute
    {
        get;
        set;
    }

    public int UseBp
    {
        get;
        set;
    }

    public int Exp
    {
        get;
        set;
    }

    public int Gold
    {
        get;
        set;
    }

    public int Stuff
    {
        get;
        set;
    }

    /// <summary>
    /// Read from its own key and kept apart from the per-entry values in
    /// DropMonsterProbabilityList; nothing in this class combines the two.
    /// </summary>
    public int DropMonsterProbability
    {
        get;
        set;
    }

    public int DropRuneProbability
    {
        get;
        set;
    }

    public int DropUpgradeStoneProbability
    {
        get;
        set;
    }

    public int DropCardProbability
    {
        get;
        set;
    }

    public List<int> DropMonsterList
    {
        get;
        set;
    }

    public List<int> DropRuneList
    {
        get;
        set;
    }

    public List<int> DropUpgradeStoneList
    {
        get;
        set;
    }

    public List<int> DropCardList
    {
        get;
        set;
    }

    /// <summary>
    /// Parallel to DropMonsterList: entry i is the second element of the i-th pair. Both lists must
    /// keep the same length and order for GetJsonData to rebuild the pairs.
    /// </summary>
    public List<int> DropMonsterProbabilityList
    {
        get;
        set;
    }

    public List<int> DropRuneProbabilityList
    {
        get;
        set;
    }

    public List<int> DropUpgradeStoneProbabilityList
    {
        get;
        set;
    }

    public List<int> DropCardProbabilityList
    {
        get;
        set;
    }

    public int ResourceIndex
    {
        get;
        set;
    }

    public int FirstGold
    {
        get;
        set;
    }

    public int FirstDiamond
    {
        get;
        set;
    }

    public int FirstMedal
    {
        get;
        set;
    }

    /// <summary>
    /// Each key is read with the dictionary indexer, so a missing key throws KeyNotFoundException.
    /// Numbers go through Convert, so int fields also accept other numeric types and numeric
    /// strings.
    /// </summary>
    public override void SetJson(Dictionary<string, object> json)
    {
        Index = Convert.ToInt32(json["index"]);
        EventId = Convert.ToInt32(json["event_id"]);
        StartDate = Convert.ToString(json["start_date"]);
        EndDate = Convert.ToString(json["end_date"]);
        LocalIndex = Convert.ToInt32(json["local"]);
        DifficultyIndex = (Type_StageDifficultyLevelIndex)Convert.ToInt32(json["difficulty"]);
        // The stored value must already be an int[]. The cast throws on any other type, and a null
        // value makes the List constructor throw.
        WaveList = new List<int>((int[])json["wave_list"]);
        // The attribute arrives as a name and is parsed case-sensitively, so a name not in
        // Type_Attribute throws. The difficulty cast above, by contrast, accepts any int without
        // checking that it is defined.
        Attribute = (Type_Attribute)Enum.Parse(typeof(Type_Attribute), Convert.ToString(json["attribute"]));
        UseBp = Convert.ToInt32(json["use_bp"]);
        Exp = Convert.ToInt32(json["exp"]);
        Gold = Convert.ToInt32(json["gold"]);
        Stuff = Convert.ToInt32(json["stuff"]);

        DropMonsterProbability = Convert.ToInt32(json["drop_monster_probability"]);
        // The lists are recreated on every call, so a second SetJson replaces the drop entries
        // rather than appending to them.
        DropMonsterList = new List<int>();
        DropMonsterProbabilityList = new List<int>();
        // With as, a null value or one of another type leaves both lists empty instead of
        // throwing. Each inner array needs at least two elements, and only the first two are read.
        // Example: [[101, 30], [205, 70]] gives DropMonsterList [101, 205] and
        // DropMonsterProbabilityList [30, 70].
        int[][] DropMonsterArray = json["drop_monster_list"] as int[][];
        if (DropMonsterArray != null)
        {
            for (int i = 0; i < DropMonsterArray.Length; ++i)
            {
                DropMonsterList.Add(DropMonsterArray[i][0]);
                DropMonsterProbabilityList.Add(DropMonsterArray[i][1]);
            }
        }

        DropRuneProbability = Convert.ToInt32(json["drop_rune_probability"]);
        DropRuneList = new List<int>();
        DropRuneProbabilityList = new List<int>();
        int[][] DropRuneArray = json["drop_rune_list"] as int[][];
        if (DropRuneArray != null)
        {
            for (int i = 0; i < DropRuneArray.Length; ++i)
            {
                DropRuneList.Add(DropRuneArray[i][0]);
                DropRuneProbabilityList.Add(DropRuneArray[i][1]);
            }
        }

        // The keys say upgrade, not upgrade_stone, and GetJsonData writes the same shortened keys.
        DropUpgradeStoneProbability = Convert.ToInt32(json["drop_upgrade_probability"]);
        DropUpgradeStoneList = new List<int>();
        DropUpgradeStoneProbabilityList = new List<int>();
        int[][] DropUpgradeArray = json["drop_upgrade_list"] as int[][];
        if (DropUpgradeArray != null)
        {
            for (int i = 0; i < DropUpgradeArray.Length; ++i)
            {
                DropUpgradeStoneList.Add(DropUpgradeArray[i][0]);
                DropUpgradeStoneProbabilityList.Add(DropUpgradeArray[i][1]);
            }
        }

        ResourceIndex = Convert.ToInt32(json["resource"]);
        FirstGold = Convert.ToInt32(json["first_gold"]);
        FirstDiamond = Convert.ToInt32(json["first_diamond"]);
        FirstMedal = Convert.ToInt32(json["first_medal"]);

        // Card drops use the card_probability and card_list keys, without the drop_ prefix, and
        // follow the same pair-splitting rule as the other drop tables.
        DropCardProbability = Convert.ToInt32(json["card_probability"]);
        DropCardList = new List<int>();
        DropCardProbabilityList = new List<int>();
        int[][] DropCardArray = json["card_list"] as int[][];
        if (DropCardArray != null)
        {
            for (int i = 0; i < DropCardArray.Length; ++i)
            {
                DropCardList.Add(DropCardArray[i][0]);
                DropCardProbabilityList.Add(DropCardArray[i][1]);
            }
        }
    }

    /// <summary>
    /// Builds a new dictionary on each call and writes lists as arrays, so their shape matches what
    /// SetJson casts back. Throws NullReferenceException if WaveList or any drop list is still
    /// null.
    /// </summary>
    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("index", Index);
        json.Add("event_id", EventId);
        json.Add("start_date", StartDate);
        json.Add("end_date", EndDate);
        json.Add("local", LocalIndex);
        json.Add("difficulty", (int)DifficultyIndex);
        json.Add("wave_list", WaveList.ToArray());
        json.Add("attribute", Attribute.ToString());
        json.Add("use_bp", UseBp);
        json.Add("exp", Exp);
        json.Add("gold", Gold);
        json.Add("stuff", Stuff);

        json.Add("drop_monster_probability", DropMonsterProbability);
        // Rebuilds the pairs by index, bounded by the id list. A shorter probability list throws
        // ArgumentOutOfRangeException, and extra probability entries are left out.
        int[][] DropMonsterArray = new int[DropMonsterList.Count][];
        for (int i = 0; i < DropMonsterList.Count; ++i)
        {
            DropMonsterArray[i] = new int[2];
            DropMonsterArray[i][0] = DropMonsterList[i];
            DropMonsterArray[i][1] = DropMonsterProbabilityList[i];
        }
        json.Add("drop_monster_list", DropMonsterArray);

        json.Add("drop_rune_probability", DropRuneProbability);
        int[][] DropRuneArray = new int[DropRuneList.Count][];
        for (int i = 0; i < DropRuneList.Count; ++i)
        {
            DropRuneArray[i] = new int[2];
            DropRuneArray[i][0] = DropRuneList[i];
            DropRuneArray[i][1] = DropRuneProbabilityList[i];
        }
        json.Add("drop_rune_list", DropRuneArray);

        json.Add("drop_upgrade_probability", DropUpgradeStoneProbability);
        int[][] DropUpArray = new int[DropUpgradeStoneList.Count][];
        for (int i = 0; i < DropUpgradeStoneList.Count; ++i)
        {
            DropUpArray[i] = new int[2];
            DropUpArray[i][0] = DropUpgradeStoneList[i];
            DropUpArray[i][1] = DropUpgradeStoneProbabilityList[i];
        }
        json.Add("drop_upgrade_list", DropUpArray);

        json.Add("resource", ResourceIndex);
        json.Add("first_gold", FirstGold);
        json.Add("first_diamond", FirstDiamond);
        json.Add("first_medal", FirstMedal);
        json.Add("card_probability", DropCardProbability);
        int[][] DropCardArray = new int[DropCardList.Count][];
        for (int i = 0; i < DropCardList.Count; ++i)
        {
            DropCardArray[i] = new int[2];
            DropCardArray[i][0] = DropCardList[i];
            DropCardArray[i][1] = DropCardProbabilityList[i];
        }
        json.Add("card_list", DropCardArray);

        return json;
    }
}
