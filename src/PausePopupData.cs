/*
 * Plain data holder in two nested groups: lists of monster, attribute, class, rune and upgrade
 * values, and a time string with the current and maximum wave. It has no logic; callers fill the
 * properties.
 */
using System.Collections.Generic;

public class PausePopupData
{
    public ItemInfo ItemInfoValue { get; set; }
    public GameInfo GameInfoValue { get; set; }

    public class ItemInfo
    {
        public List<int> MonsterList { get; set; }
        public List<Type_Attribute> MonsterAttributeList { get; set; }
        public List<int> MonsterClassList { get; set; }
        public List<int> RuneList { get; set; }
        public List<int> UpgradeList { get; set; }
    }

    public class GameInfo
    {
        public string TimeValue { get; set; }
        public int CurrentWave { get; set; }
        public int MaxWave { get; set; }
    }
}
