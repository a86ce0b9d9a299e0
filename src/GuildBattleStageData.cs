/*
 * Holds the setup and rewards of a guild battle stage for one difficulty. This covers which
 * monsters appear and how many, how they are grouped and timed, the bonuses given to defending
 * monsters, and the gold and exp earned. SetJson reads each value from a fixed key, and
 * GetJsonData writes the same keys back with lists as arrays.
 */
using System;
using System.Collections.Generic;

public class GuildBattleStageData : BaseData
{
    public GuildBattleStageData()
        : base()
    {
    }

    /// <summary>
    /// Difficulty reads and writes the inherited Index, so stages are keyed by difficulty.
    /// </summary>
    public int Difficulty
    {
        get { return Index; }

        set { Index = value; }
    }

    public int SupporterSummonMp
    {
        get;
        set;
    }

    public List<int> MonsterList
    {
        get;
        set;
    }

    public int MonsterCount
    {
        get;
        set;
    }

    public float DefenceMonsterPrayerHpBonus
    {
        get;
        set;
    }

    public List<int> DefenceMonsterWaveAbilityBonus
    {
        get;
        set;
    }

    public int DefenceMonsterSummonDelay
    {
        get;
        set;
    }

    /// <summary>
    /// The min and max pairs for group count and summon delay are stored as read; nothing in this
    /// class checks that min is not above max.
    /// </summary>
    public int GroupCountMin
    {
        get;
        set;
    }

    public int GroupCountMax
    {
        get;
        set;
    }

    public float SummonDelayMin
    {
        get;
        set;
    }

    public float SummonDelayMax
    {
        get;
        set;
    }

    public int Gold
    {
        get;
        set;
    }

    public int Exp
    {
        get;
        set;
    }

    /// <summary>
    /// The int lists must arrive as int[], because the cast throws on other types and a null value
    /// makes the List constructor throw. Float fields use Convert.ToSingle, so integer values in
    /// the data are accepted too.
    /// </summary>
    public override void SetJson(Dictionary<string, object> json)
    {
        Difficulty = Convert.ToInt32(json["difficulty"]);
        SupporterSummonMp = Convert.ToInt32(json["supporter_summon_mp"]);
        MonsterList = new List<int>((int[])json["monster_list"]);
        MonsterCount = Convert.ToInt32(json["monster_count"]);
        DefenceMonsterPrayerHpBonus = Convert.ToSingle(json["defence_monster_prayer_hp_bonus"]);
        DefenceMonsterWaveAbilityBonus = new List<int>((int[])json["defence_monster_wave_ability_bonus"]);
        DefenceMonsterWaveAbilityBonus = new List<int>((int[])json["defence_monster_wave_ability_bonus"]);
        DefenceMonsterSummonDelay = Convert.ToInt32(json["defence_monster_summon_delay"]);
        GroupCountMin = Convert.ToInt32(json["group_count_min"]);
        GroupCountMax = Convert.ToInt32(json["group_count_max"]);
        SummonDelayMin = Convert.ToSingle(json["summon_delay_min"]);
        SummonDelayMax = Convert.ToSingle(json["summon_delay_max"]);
        Gold = Convert.ToInt32(json["gold"]);
        Exp = Convert.ToInt32(json["exp"]);
    }

    /// <summary>
    /// MonsterList and DefenceMonsterWaveAbilityBonus must be non-null before this is called, since
    /// both are turned into arrays with ToArray.
    /// </summary>
    public override Dictionary<string, object> GetJsonData()
    {
        Dictionary<string, object> json = new Dictionary<string, object>();

        json.Add("difficulty", Difficulty);
        json.Add("supporter_summon_mp", SupporterSummonMp);
        json.Add("monster_list", MonsterList.ToArray());
        json.Add("monster_count", MonsterCount);
        json.Add("defence_monster_prayer_hp_bonus", DefenceMonsterPrayerHpBonus);
        json.Add("defence_monster_wave_ability_bonus", DefenceMonsterWaveAbilityBonus.ToArray());
        json.Add("defence_monster_summon_delay", DefenceMonsterSummonDelay);
        json.Add("group_count_min", GroupCountMin);
        json.Add("group_count_max", GroupCountMax);
        json.Add("summon_delay_min", SummonDelayMin);
        json.Add("summon_delay_max", SummonDelayMax);
        json.Add("gold", Gold);
        json.Add("exp", Exp);

        return json;
    }
}
