/// <summary>
/// Plain holder for one guild's profile, leader, league standing and facility progress, with no
/// conversion methods of its own. Facility levels are not stored. AltarLevel, ClinicLevel, GymLevel
/// and CanteenLevel are computed on every read by passing the matching stuff total to
/// GuildUtil.GetGuildFacilitiesStuffPerLevel. Changing a stuff value therefore changes its level,
/// and a level cannot be set directly.
/// </summary>
public class GuildData
{
    public GuildData()
    {
    }

    /// <summary>
    /// GuildId is unsigned, while TempGuildId and the member ids are signed ints, so values passed
    /// between them need an explicit conversion.
    /// </summary>
    public uint GuildId
    {
        get;
        set;
    }

    public int TempGuildId
    {
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }

    public int Policy
    {
        get;
        set;
    }

    public int MasterId
    {
        get;
        set;
    }

    public string MasterName
    {
        get;
        set;
    }

    public int ManagerId
    {
        get;
        set;
    }

    public int MemberCount
    {
        get;
        set;
    }

    public int LeaderCard
    {
        get;
        set;
    }

    public int LeagueId
    {
        get;
        set;
    }

    public int LeagueLevel
    {
        get;
        set;
    }

    public int Score
    {
        get;
        set;
    }

    public int AltarLevel
    {
        get
        {
            return GuildUtil.GetGuildFacilitiesStuffPerLevel(AltarStuff);
        }
    }

    public int AltarStuff
    {
        get;
        set;
    }

    public int ClinicLevel
    {
        get
        {
            return GuildUtil.GetGuildFacilitiesStuffPerLevel(ClinicStuff);
        }
    }

    public int ClinicStuff
    {
        get;
        set;
    }

    public int GymLevel
    {
        get
        {
            return GuildUtil.GetGuildFacilitiesStuffPerLevel(GymStuff);
        }
    }

    public int GymStuff
    {
        get;
        set;
    }

    public int CanteenLevel
    {
        get
        {
            return GuildUtil.GetGuildFacilitiesStuffPerLevel(CanteenStuff);
        }
    }

    public int CanteenStuff
    {
        get;
        set;
    }

    public string Comment
    {
        get;
        set;
    }

    public string Memo
    {
        get;
        set;
    }

    public int BattleWeek
    {
        get;
        set;
    }

    public int LastLogin
    {
        get;
        set;
    }

    public int Created
    {
        get;
        set;
    }
}
