/*
 * Plain data holders for the guild screens, with no behavior of their own. GuildMainData feeds
 * GuildInformationPanel, GuildMainBattlePage ranks and shows lists of GuildBattleData, and
 * GuildFacilityData drives GuildFacilityPanel. The remaining classes carry search results,
 * applicants, defence monsters and settings.
 */
using UnityEngine;

public class GuildMainData {
    /// <summary>
    /// GuildFacilityPanel builds instances that carry only guildMaterial and gp for its resource
    /// container.
    /// </summary>
    public int guildMaterial;
    public int gp;

    public bool createGuildAuthority;
    public bool isJoinedGuild;

    public uint guildUniqueId;
    public Type_GuildPolicy policy;

    public string guildDescription;
    public string guildMemo;
    public int guildBattleWeek;

    public string guildName;
    public string guildMasterName;
    public int memberCount;
    public int alterStuff;
    public int alterLv;
    public int hospitalStuff;
    public int hospitalLv;
    public int gymStuff;
    public int gymLv;
    public int restaurantStuff;
    public int restaurantLv;
    
    public int leagueId;
    /// <summary>
    /// Kept as a string. GuildInformationPanel parses it as an integer and shows 4 as S+.
    /// </summary>
    public string league;

    public int leagueRate;
}

public class GuildBattleData
{
    /// <summary>
    /// GuildMainBattlePage treats "0" as an empty slot and uses this id to skip comparing an entry
    /// with itself when ranking.
    /// </summary>
    public string guildUniqueId;
    public string guildName;
    public Type_GuildLeagueLevel league;
    /// <summary>
    /// Incremented by GuildMainBattlePage.CalculateRank, so a fresh ranking needs it to start at 0.
    /// </summary>
    public int rank;
    public int cp;
    public int castleIconType;
}

public class GuildSearchResultData
{
    public string guildName;
    public uint guildUniqueId;
    public string guildMastersName;
    public int leaderCardGrade;
    public string guildMastersLeaderCardIllustId;
    public int memberCount;
    public Type_GuildPolicy policy;
    public int alterLv;
    public int hospitalLv;
    public int gymLv;
    public int restaurantLv;
    public Type_GuildLeagueLevel league;
    public int leagueRate;
    public string guildMessage;
    public string memo;
}

public class ApplicantData
{
    public string uniqueId;
    public string leaderIllustId;
    public int leaderGrade;
    public string name;
    public int lv;
    public int lastLogonTime;
}

public class GuildDefenceMonster
{
    public string name;
    public string uniqueId;
    public string illustId;
    public int grade;
    public Type_Attribute attribute;
    public int lv;
    public int maxLv;
    public int hp;
    public int maxHp;
    public int attack;
    public int maxAttack;
    public string skin;
    public int multipleAttack;
    public float size;
    public string sizeText;
    public string ownerName;
    public string ownerId;
}

public class GuildSettingData
{
    public Type_GuildPolicy stance;
    public string guildDescription;
    public string guildMemo;
    public int guildBattleDay;
}

public class GuildFacilityData
{
    public int guildMaterial;
    public int gp;
    /// <summary>
    /// Material already donated toward the current level. The facility panel subtracts it from the
    /// level's maxStuff to show what remains.
    /// </summary>
    public int alterStuff;
    /// <summary>
    /// Levels from 1 upward index the per-level table; 100 or more counts as the maximum.
    /// </summary>
    public int alterLv;
    public string alterBonus;

    public int clinicStuff;
    public int clinicLv;
    public string clinicBonus;

    public int gymStuff;
    public int gymLv;
    public string gymBonus;

    public int canteenStuff;
    public int canteenLv;
    public string canteenBonus1;
    public string canteenBonus2;
}
