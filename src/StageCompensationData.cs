/*
 * Carries a stage's payout as the QuestCompensation message payload: gold and experience gained,
 * experience before and after with level thresholds, level-ups, the dropped monster, rune and
 * upgrade stones, guild values and an event card name. WaveManager_Normal.Compensate builds one
 * per clear from the server's totals. Reset zeroes it for reuse.
 */
using System.Collections.Generic;

public class StageCompensationData
{
    public int EarnedGold 
    { 
        get; 
        set; 
    }
    public int EarnedExp 
    { 
        get;
        set; 
    }
    public int Exp 
    { 
        get;
        set; 
    }
    public int MinExp 
    { 
        get;
        set; 
    }
    public int NextMinExp 
    { 
        get;
        set; 
    }

    public int PreExp
    {
        get;
        set;
    }
    public int PreMinExp
    {
        get;
        set;
    }
    public int PreNextMinExp
    {
        get;
        set;
    }
    public int LevelUpCount 
    { 
        get;
        set; 
    }
    public int RundIndex 
    { 
        get;
        set; 
    }
    public int MonsterIndex 
    { 
        get;
        set; 
    }
    public Type_Attribute MonsterAttribute 
    { 
        get;
        set; 
    }
    /// <summary>
    /// Maps an upgrade stone key to the count dropped; Compensate fills it with a copy of the drop
    /// table's dictionary.
    /// </summary>
    public Dictionary<int, int> UpgradeStoneIndex 
    { 
        get;
        set; 
    }
    public int GuildStuff
    {
        get;
        set;
    }

    public int GuildCp
    {
        get;
        set;
    }

    public string EventCardName
    {
        get;
        set;
    }

    /// <summary>
    /// Clears UpgradeStoneIndex in place and leaves a null one null; MonsterAttribute and GuildCp
    /// keep their values, and EventCardName becomes an empty string rather than null.
    /// </summary>
    public void Reset()
    {
        EarnedGold = 0;
        EarnedExp = 0;
        Exp = 0;
        MinExp = 0;
        NextMinExp = 0;

        PreExp = 0;
        PreMinExp = 0;
        PreNextMinExp = 0;

        LevelUpCount = 0;
        RundIndex = 0;
        MonsterIndex = 0;

        if(null != UpgradeStoneIndex)
        {
            UpgradeStoneIndex.Clear();
        }

        GuildStuff = 0;
        EventCardName = string.Empty;
    }
}
