/*
 * Carries the outcome of clearing a stage: gold, level and experience, battle points, earned
 * amounts, level-up count, new monster, rune and upgrade stone, and the cleared stage list. It
 * overrides neither JSON method, so its values come only from whatever code sets them.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class StageClearData : BaseData
{
    public StageClearData() : base()
    {
        // Starts with an empty list, so ClearedStageList is not null unless a caller assigns null.
        _clearedStageList = new List<List<int>>();
    }
    
    public bool LevelUp { get; set; }
    public int Gold { get; set; }
    
    public int Level { get; set; }
    public int Exp { get; set; }
    public int MaxExp { get; set; }
    
    public int BattlePoint { get; set; }
    public int MaxBattlePoint { get; set; }

    public int EarnedGold { get; set; }
    public int EarnedExp { get; set; }
    public int EarnedGuildStuff {get; set;}

    public int LevelUpCount { get; set; }
    
    public int NewMonsterId { get; set; }
    public int NewRuneId { get; set; }

    public int NewUpgradeStoneIndex { get; set; }

    List<List<int>> _clearedStageList;
    public List<List<int>> ClearedStageList { get { return _clearedStageList; } set { _clearedStageList = value; } }
}
