/*
 * Plain data holders for quest info: monster ids with quantities, and clear times in seconds for
 * each stage.
 */
using System.Collections.Generic;

public class QuestData
{
    public List<QuestMonster> QuestMonster;
    public List<QuestStageClearTime> QuestStageClearTime;
}

public class QuestMonster
{
    public int QuestMonsterId;
    public int QuestMonsterQuantity;
}

public class QuestStageClearTime
{
    public int StageId;
    public float QuestStageClearSecond;
}
