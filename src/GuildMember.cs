/*
 * Describes one guild member: leader card details, position, activity counters and rank.
 */
using UnityEngine;

public class GuildMember
{
    public string uniqueId;
    public Type_Attribute leaderCardsAttribute;
    public int LeaderCardsIllustId;
    public int LeaderCardsGrade;
    public string name;
    public Position memberPosition;
    public int lastLogonTime;
    public int level;
    public int continuousDay;
    public int gatheredGP;
    public int memberRank;
    
    /// <summary>
    /// The actions that GuildMemberManagementPopup confirms and then broadcasts for a member.
    /// </summary>
    public enum OrderType
    {
        GiveMasterAuth,
        GiveManagerAuth,
        MemberKick
    }

    public enum Position
    {
        Master,
        Manager,
        BasicGuildMember
    }
}
