/*
 * Drives the guild screen as a Unity component: most handlers here are private and are reached by
 * message name, and each request method sends a packet through NetworkManager whose reply callback
 * turns server data into UI models and pushes them out with BroadcastMessage from the root (battle
 * combo effects go to the parent instead). Shared state ties the flows together: data holds the
 * current guild snapshot read by the settings, facility, leave and battle code, authData decides
 * which staff actions are allowed and how their replies are read, and monsters plus
 * guildDefenceMonsterList back the defence party editor. Start triggers OnEnable, which loads the
 * guild info; that reply sets authority and starts the battle list request, and log events from
 * LogManager keep the combo counters and staff popups current while the scene is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class GuildScene : MonoBehaviour
{
    /// <summary>
    /// One-shot continuation run after a refresh or donation reply: RecvRefresh and
    /// RecvDonateResultPacket invoke it and then set it to null, so each assignment fires at most
    /// once, and plain assignment replaces whatever was queued before.
    /// </summary>
    private delegate void nextMethod();
    private event nextMethod _NextMethod;

    /// <summary>
    /// Sent as PrayerExpire when another member's prayer arrives through the battle log; the user's
    /// own prayers use the server's PrayerExpire from the pray reply instead.
    /// </summary>
    private const int PRAYER_TIME = 600;

    public int guildListCount;

    /// <summary>
    /// Per-level multipliers for the facility bonus text built in ResultGuildFacilityData; the
    /// altar and restaurant values are ints and print as whole numbers, the hospital and gym values
    /// are floats printed with two decimals.
    /// </summary>
    public int altarBonusMpPerLevel;
    public float hospitalBonusHpPerLevel;
    public float gymBonusPerAttackLevel;
    public int restaurantBonusHeroHealthPerLevel;
    public int restaurantGutsBonusUpgradeLevel;

    /// <summary>
    /// Current guild snapshot. RequestGuildMainData and RecvRefresh replace it with a new object,
    /// while the settings, facility, leave and battle handlers read it and patch single fields in
    /// place after successful replies.
    /// </summary>
    private GuildMainData data;
    /// <summary>
    /// The user's rank as set by InputAuthority and lowered by the delegation handlers; it picks
    /// the packet RequestDelegateManager sends, the type RecvGiveManagerAuth casts its reply to,
    /// and keeps normal users away from the applicant list.
    /// </summary>
    private GuildAuthority.Type_UserGuildAuthority authData;

    private int guildMasterId;
    private string guildMasterName;
    private int guildManagerId;
    private string guildManagerName;

    /// <summary>
    /// Collects one entry per guild-info reply during a search or recommendation batch; it is
    /// cleared at the start of each new batch and created on first use.
    /// </summary>
    private List<GuildSearchResultData> SearchingResultGuildData;

    List<SharedMonTemp> UserSharedMonsterList = new List<SharedMonTemp>();
    /// <summary>
    /// Raw rows of the user's two shared monsters from the member list reply, each laid out as
    /// serial, pet index, size. UserSharedMonsterList holds the same two rows as typed entries and
    /// supplies the untouched slot's serial in SelectDefenceMonster.
    /// </summary>
    private List<List<ulong>> UserSharedMonsters;
    private int currentSelectedShareMonsterPos;

    /// <summary>
    /// Candidate monsters for the defence party: every non-empty shared monster of every member,
    /// sorted by the saved sort type.
    /// </summary>
    private List<GuildDefenceMonster> guildDefenceMonsterList;

    /// <summary>
    /// The five-slot defence party as shown in the UI; empty slots are kept as placeholder entries
    /// so index i keeps meaning slot i. monsterChanged marks local edits that
    /// ApplyChangeDefenceMonster has not sent yet.
    /// </summary>
    private List<GuildDefenceMonster> monsters;
    private bool monsterChanged = false;
    /// <summary>
    /// Number of guild-info replies expected for the current search batch, and the number received
    /// so far; the second is reset when a batch is broadcast.
    /// </summary>
    private int currentPacketCount;
    private int receivedPacketCount;

    /// <summary>
    /// Set in Start so the first OnEnable, which Unity runs before Start, can be skipped.
    /// </summary>
    private bool _init = false;

    /// <summary>
    /// Battle combo state carried between log events; RecvGuildBattleEnemyList, recvPacketPray and
    /// recvPacketSupport reseed it from server values.
    /// </summary>
    string lastComboUserName = null;
    int comboCount = 0;
    int prayerCount = 0;
    /// <summary>
    /// Member list from the last member-panel load; the master delegation and kick handlers look
    /// members up in it by their uniqueId string, so it must be loaded before they run.
    /// </summary>
    List<GuildMember> memberList = null;

    /// <summary>
    /// Facility whose level rose in the last donation, kept until ShowDonateEffect runs after the
    /// popup closes.
    /// </summary>
    Type_GuildFacility nextEffectPos;

    void Start()
    {
        // Unity calls OnEnable before Start on the first activation, so that call returns on the
        // unset flag; setting it here and calling OnEnable by hand runs the setup once, after the
        // tutorial has been started. Later re-activations run OnEnable directly.
        _init = true;
        SceneManager.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_8);
        OnEnable();
    }

    void OnEnable()
    {
        if (!_init)
        {
            return;
        }

        SoundManager.Instance.PlayBGM(
            SoundManager.BGM.BGM_main, SoundManager.BGM.BGM_main_wind_01,
            true);

        // Each registration here has a matching removal in OnDisable, so repeated enable and
        // disable cycles do not stack handlers.
        LogManager.Instance.SetJoinedGuildDelegate(JoinedGuildDelegate);
        LogManager.Instance.AddDelegate(LogManager.LogType.GLog, RecvChangeGuildStaff);
        LogManager.Instance.AddDelegate(LogManager.LogType.GBattle, RecvChangeGuildBattleStat);

        // A GuildId of 0 means the user has no guild, so the create/join container opens instead
        // of requesting guild data.
        if (UserManager.Instance.UserData.GuildId != 0)
        {
            RequestGuildMainData();
        }
        else
        {
            transform.root.BroadcastMessage("OpenGuildCreateContainer");
        }
    }

    void OnDisable()
    {
        LogManager.Instance.RemoveJoinedGuildDelegate(JoinedGuildDelegate);
        LogManager.Instance.RemoveDelegate(RecvChangeGuildStaff);
        LogManager.Instance.RemoveDelegate(RecvChangeGuildBattleStat);
    }

    void RefreshGuildInfo()
    {
        if (UserManager.Instance.UserData.GuildId != 0)
        {
            PacketGuildInfo packet = new PacketGuildInfo();
            // Same GuildId 0 request as RequestGuildMainData, but the reply goes to RecvRefresh,
            // which also runs the pending continuation.
            packet.Send.GuildId = 0;
            NetworkManager.Instance.SendPacket(packet, RecvRefresh);
        }
    }

    void RecvRefresh(PacketBase packet)
    {
        // Rebuilds data from scratch. Unlike RecvGuildInfo it also copies the four facility stuff
        // amounts, which the facility panel needs, and it does not set createGuildAuthority. On a
        // non-zero Result data stays as it was and the continuation stays queued.
        PacketGuildInfo recvPacket = (PacketGuildInfo)packet;

        if (recvPacket.Recv.Result == 0)
        {
            data = new GuildMainData();
            data.isJoinedGuild = true;

            data.guildUniqueId = recvPacket.Recv.GuildInfo.GuildId;
            data.guildName = recvPacket.Recv.GuildInfo.Name;
            data.guildMasterName = recvPacket.Recv.GuildInfo.MasterName;
            data.memberCount = recvPacket.Recv.GuildInfo.MemberCount;

            data.alterLv = recvPacket.Recv.GuildInfo.AltarLevel;
            data.hospitalLv = recvPacket.Recv.GuildInfo.ClinicLevel;
            data.gymLv = recvPacket.Recv.GuildInfo.GymLevel;
            data.restaurantLv = recvPacket.Recv.GuildInfo.CanteenLevel;

            data.alterStuff = recvPacket.Recv.GuildInfo.AltarStuff;
            data.hospitalStuff = recvPacket.Recv.GuildInfo.ClinicStuff;
            data.gymStuff = recvPacket.Recv.GuildInfo.GymStuff;
            data.restaurantStuff = recvPacket.Recv.GuildInfo.CanteenStuff;

            data.leagueId = recvPacket.Recv.GuildInfo.LeagueId;
            
            data.league = recvPacket.Recv.GuildInfo.LeagueLevel.ToString();
            data.leagueRate = recvPacket.Recv.GuildInfo.Score;

            data.policy = (Type_GuildPolicy)recvPacket.Recv.GuildInfo.Policy;
            data.guildDescription = recvPacket.Recv.GuildInfo.Comment;
            data.guildMemo = recvPacket.Recv.GuildInfo.Memo;
            data.guildBattleWeek = recvPacket.Recv.GuildInfo.BattleWeek;

            // gp is taken from the user's Gp here, not from the GuildCp value RequestGuildMainData
            // starts with.
            data.gp = UserManager.Instance.UserData.Gp;
            data.guildMaterial = UserManager.Instance.UserData.GuildStuff;

            data.guildMasterName = recvPacket.Recv.GuildInfo.MasterName;

            // Run the queued continuation once, then drop it so a later refresh does not repeat
            // it.
            if (_NextMethod != null)
            {
                _NextMethod();
            }

            _NextMethod = null;
        }
    }

    void RequestGuildBattlePointData()
    {
        // No server round trip: the battle action point table comes from local data and goes
        // straight to the UI.
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildBattlePointData.ToString(), LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.GuildBattleActionPoint));
    }

    /// <summary>
    /// request guild data to server
    /// </summary>
    void RequestGuildMainData()
    {
        // A fresh object means every field the reply does not set, such as the facility stuff
        // amounts, starts at its default. createGuildAuthority is true from user level 20 upward,
        // so level 19 gives false and level 20 gives true.
        data = new GuildMainData();
        data.gp = UserManager.Instance.UserData.GuildCp;
        data.guildMaterial = UserManager.Instance.UserData.GuildStuff;
        data.isJoinedGuild = false;
        data.createGuildAuthority = (UserManager.Instance.UserData.Level >= 20);

        PacketGuildInfo packet = new PacketGuildInfo();
        packet.Send.GuildId = 0;
        NetworkManager.Instance.SendPacket(packet, RecvGuildInfo);
    }

    void RecvGuildInfo(PacketBase packet)
    {
        PacketGuildInfo recvPacket = (PacketGuildInfo)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // A successful reply without guild info means the user is no longer in a guild: the
            // main panel still opens with the not-joined data, guild chat is left, the local
            // GuildId is zeroed and the Guild scene is reloaded.
            if (recvPacket.Recv.GuildInfo == null)
            {
                transform.root.BroadcastMessage("OpenGuildMainPanel");
                transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMainData.ToString(), data);
                LogManager.Instance.GuildChatLeave();
                UserManager.Instance.UserData.GuildId = 0;
                guildSceneReroad(true);
                return;
            }

            data.isJoinedGuild = true;

            data.guildUniqueId = recvPacket.Recv.GuildInfo.GuildId;
            data.guildName = recvPacket.Recv.GuildInfo.Name;
            data.guildMasterName = recvPacket.Recv.GuildInfo.MasterName;
            data.memberCount = recvPacket.Recv.GuildInfo.MemberCount;

            data.alterLv = recvPacket.Recv.GuildInfo.AltarLevel;
            data.hospitalLv = recvPacket.Recv.GuildInfo.ClinicLevel;
            data.gymLv = recvPacket.Recv.GuildInfo.GymLevel;
            data.restaurantLv = recvPacket.Recv.GuildInfo.CanteenLevel;

            data.league = recvPacket.Recv.GuildInfo.LeagueLevel.ToString();
            data.leagueRate = recvPacket.Recv.GuildInfo.Score;

            data.policy = (Type_GuildPolicy)recvPacket.Recv.GuildInfo.Policy;
            data.guildDescription = recvPacket.Recv.GuildInfo.Comment;
            data.guildMemo = recvPacket.Recv.GuildInfo.Memo;
            data.guildBattleWeek = recvPacket.Recv.GuildInfo.BattleWeek;
            data.leagueId = recvPacket.Recv.GuildInfo.LeagueId;
            data.gp = UserManager.Instance.UserData.Gp;
            data.guildMaterial = UserManager.Instance.UserData.GuildStuff;
            guildMasterName = data.guildMasterName;
        }

        // Runs whatever the Result was and reads data.leagueId, which only a successful reply
        // fills in. Authority is set only on success, before the main panel receives the data, and
        // both broadcasts tolerate objects without a receiver.
        RequestGuildBattleData();
        if (recvPacket.Recv.Result == 0)
        {
            InputAuthority(recvPacket);
        }
        transform.root.BroadcastMessage("OpenGuildMainPanel", SendMessageOptions.DontRequireReceiver);
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMainData.ToString(), data, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// new user will got null response. and quit the guild. so, null getting don't have any right to play guild.
    /// </summary>
    /// <param name="packet"></param>
    void InputAuthority(PacketGuildInfo packet)
    {
        // Rank is decided by comparing the user id with the master id first and the manager id
        // second; anyone else is a normal user. Both ids are also kept for AuthorityData.
        if (UserManager.Instance.UserId == packet.Recv.GuildInfo.MasterId)
        {
            authData = GuildAuthority.Type_UserGuildAuthority.Master;
        }
        else if (UserManager.Instance.UserId == packet.Recv.GuildInfo.ManagerId)
        {
            authData = GuildAuthority.Type_UserGuildAuthority.Manager;
        }
        else
        {
            authData = GuildAuthority.Type_UserGuildAuthority.NormalUser;
        }

        guildMasterId = packet.Recv.GuildInfo.MasterId;
        guildManagerId = packet.Recv.GuildInfo.ManagerId;
    }

    /// <summary>
    /// Answers a UI object's request by sending SetAuthority with the current rank and staff ids
    /// straight back to that object rather than broadcasting.
    /// </summary>
    public void GetAuthority(GameObject obj)
    {
        AuthorityData adata = new AuthorityData();
        adata.authRank = authData;
        adata.MasterId = guildMasterId;
        adata.ManagerId = guildManagerId;
        obj.SendMessage("SetAuthority", adata);
    }

    /// <summary>
    /// datas holds the guild name, the policy name and the comment in that order; Enum.Parse throws
    /// if the policy text is not a Type_GuildPolicy name. The ids of the two largest pets go in
    /// MonsterIdList.
    /// </summary>
    void RequestGuildCreate(string[] datas) // name, policy, comment,
    {
        PacketGuildCreate packet = new PacketGuildCreate();

        packet.Send.Name = datas[0];
        packet.Send.Policy = (int)Enum.Parse(typeof(Type_GuildPolicy), datas[1]);
        packet.Send.Comment = datas[2];
        packet.Send.MonsterIdList = GetHighestGradeMonsters(2);
        NetworkManager.Instance.SendPacket(packet, RecvGuildCreateResult);
    }

    void RecvGuildCreateResult(PacketBase packet)
    {
        PacketGuildCreate recvPacket = (PacketGuildCreate)packet;
        // On success the user record switches to the new guild and RequestGuildMainData then
        // replaces data with a full reload, so the fields set here only cover the time until that
        // reply. A failure shows the creation-failed popup.
        if (recvPacket.Recv.Result == 0)
        {
            if (data == null)
            {
                data = new GuildMainData();
            }

            data.isJoinedGuild = true;

            UserManager.Instance.UserData.GuildId = recvPacket.Recv.GuildInfo.GuildId;
            UserManager.Instance.UserData.GuildName = recvPacket.Recv.GuildInfo.Name;

            data.guildUniqueId = recvPacket.Recv.GuildInfo.GuildId;
            data.guildName = recvPacket.Recv.GuildInfo.Name;
            data.guildMasterName = recvPacket.Recv.GuildInfo.MasterName;
            data.memberCount = recvPacket.Recv.GuildInfo.MemberCount;

            data.alterLv = recvPacket.Recv.GuildInfo.AltarLevel;
            data.hospitalLv = recvPacket.Recv.GuildInfo.ClinicLevel;
            data.gymLv = recvPacket.Recv.GuildInfo.GymLevel;
            data.restaurantLv = recvPacket.Recv.GuildInfo.CanteenLevel;

            data.league = recvPacket.Recv.GuildInfo.LeagueLevel.ToString();
            data.leagueRate = recvPacket.Recv.GuildInfo.Score;

            RequestGuildMainData();

            //join guild chat when create guild success
            LogManager.Instance.JoinGuildChat();
        }
        else
        {
            PopupManager.Instance.ShowMessage(PopupNumber.Guild_Create_Failed);
        }
    }

    /// <summary>
    /// Ranks pets by Size, largest first, on a copy so the user's own pet list keeps its order. For
    /// monsterCount 2, five pets give the two largest ids, one pet gives its id and 0, and no pets
    /// give 0 and 0, so two ids come back in each of these cases.
    /// </summary>
    List<ulong> GetHighestGradeMonsters(int monsterCount)
    {
        List<PetData> list = UserManager.Instance.GetPetList();
        List<PetData> listTemp = new List<PetData>();
        for (int i = 0; i < list.Count; i++)
        {
            listTemp.Add(list[i]);
        }

        // Negating CompareTo reverses the order: sizes 3, 9, 5 become 9, 5, 3.
        listTemp.Sort((monster1, monster2) => (-1 * monster1.Size.CompareTo(monster2.Size)));
        List<ulong> monsterIds = new List<ulong>();
        for (int i = 0; i < monsterCount; i++)
        {
            if (listTemp.Count >= monsterCount)
            {
                monsterIds.Add(listTemp[i].Id);
            }
            else if (listTemp.Count == 1)
            {
                monsterIds.Add(listTemp[i].Id);
                monsterIds.Add(0);
                break;
            }
            else if (listTemp.Count == 0)
            {
                monsterIds.Add(0);
                monsterIds.Add(0);
                break;
            }
        }

        return monsterIds;
    }

    void RequestRecommendGuild()
    {
        PacketGuildRecommend packet = new PacketGuildRecommend();
        NetworkManager.Instance.SendPacket(packet, RecvGuildRecommendIdListIs);
    }

    void RecvGuildRecommendIdListIs(PacketBase packet)
    {
        PacketGuildRecommend recvPacket = (PacketGuildRecommend)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // An empty recommendation list shows a toast and leaves any previous results and
            // counters untouched.
            if (recvPacket.Recv.GuildIdList.Count == 0)
            {
                PopupManager.Instance.ShowMessage("Can't search Guild", PopupTitle.None, PopupType.Toast);
                return;
            }

            if (SearchingResultGuildData != null)
            {
                SearchingResultGuildData.Clear();
            }

            // Records how many replies to expect; every id gets its own guild-info request, and
            // all of them are answered in RecvGuildListIs.
            currentPacketCount = recvPacket.Recv.GuildIdList.Count;

            for (int i = 0; i < currentPacketCount; i++)
            {
                PacketGuildInfo packet2 = new PacketGuildInfo();
                packet2.Send.GuildId = recvPacket.Recv.GuildIdList[i];
                NetworkManager.Instance.SendPacket(packet2, RecvGuildListIs);
            }
        }
    }

    void RequestSearchGuild(string[] nameAndPolicy)
    {
        PacketGuildSearch packet = new PacketGuildSearch();
        packet.Send.Name = nameAndPolicy[0];

        // Policy filter: Casual sends 1, Battle sends 2, and any other text leaves Policy at its
        // default.
        if (nameAndPolicy[1] == Type_GuildPolicy.Casual.ToString())
        {
            packet.Send.Policy = 1;
        }
        else if (nameAndPolicy[1] == Type_GuildPolicy.Battle.ToString())
        {
            packet.Send.Policy = 2;
        }

        NetworkManager.Instance.SendPacket(packet, RecvGuildSearchIdListIs);
    }

    void RecvGuildSearchIdListIs(PacketBase packet)
    {
        PacketGuildSearch recvPacket = (PacketGuildSearch)packet;

        // An empty id list and a failed search both end in the same toast.
        if (recvPacket.Recv.Result == 0 && recvPacket.Recv.GuildIdList.Count > 0)
        {
            if (SearchingResultGuildData != null)
            {
                SearchingResultGuildData.Clear();
            }


            currentPacketCount = recvPacket.Recv.GuildIdList.Count;

            if (currentPacketCount == 0)
            {
                PopupManager.Instance.ShowMessage(PopupNumber.Nickname_Search);
            }

            for (int i = 0; i < currentPacketCount; i++)
            {
                PacketGuildInfo packet2 = new PacketGuildInfo();
                packet2.Send.GuildId = recvPacket.Recv.GuildIdList[i];
                NetworkManager.Instance.SendPacket(packet2, RecvGuildListIs);
            }
        }
        else
        {
            PopupManager.Instance.ShowMessage("Can't search Guild", PopupTitle.None, PopupType.Toast);
        }
    }

    void RecvGuildListIs(PacketBase packet)
    {
        PacketGuildInfo recvPacket = (PacketGuildInfo)packet;

        if (recvPacket.Recv.Result == 0)
        {
            GuildData newGuild = recvPacket.Recv.GuildInfo;
            
            // The local named data hides the data field within this method, so the guild snapshot
            // is not touched here.
            GuildSearchResultData data = new GuildSearchResultData
            {
                guildName = newGuild.Name,
                policy = (Type_GuildPolicy)newGuild.Policy,
                guildMastersName = newGuild.MasterName,
                memberCount = newGuild.MemberCount,
                league = (Type_GuildLeagueLevel)newGuild.LeagueLevel,
                leagueRate = newGuild.Score,
                alterLv = newGuild.AltarLevel,
                hospitalLv = newGuild.ClinicLevel,
                gymLv = newGuild.GymLevel,
                restaurantLv = newGuild.CanteenLevel,
                guildMessage = newGuild.Comment
            };

            // The master's leader card is read from the local card table and copied; its class and
            // index become the grade and illustration id shown in the list.
            CardData card = LocalDataManager.Instance.TryGetData<CardData>(
                LocalDataManager.Type.Card, recvPacket.Recv.GuildInfo.LeaderCard).Copy();
            data.leaderCardGrade = card.Class;
            data.guildMastersLeaderCardIllustId = card.Index.ToString();

            // The guild id comes from the request side of the packet, the id this reply was asked
            // for.
            data.guildUniqueId = recvPacket.Send.GuildId;

            if (SearchingResultGuildData == null)
            {
                SearchingResultGuildData = new List<GuildSearchResultData>();
            }

            receivedPacketCount++;
            SearchingResultGuildData.Add(data);

            // Example: three ids give currentPacketCount 3, and the third counted reply broadcasts
            // all three entries and resets the counter for the next batch.
            if (receivedPacketCount >= currentPacketCount)
            {
                transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildListData.ToString(), SearchingResultGuildData);
                receivedPacketCount = 0;
            }
        }
    }

    /// <summary>
    /// Guild log events. A master or manager change shows a popup whose wording depends on whether
    /// the named user is this user, and whose callback reloads the Guild scene; a join does the
    /// same through the numbered popup; a leave does nothing.
    /// </summary>
    void RecvChangeGuildStaff(LogManager.LogData logData)
    {
        if (logData.MessageType == LogManager.LogType.GLog)
        {
            switch (logData.ServerMessageType)
            {
                case Type_MsgId.GLog_MasterChange:

                    if (logData.Name == UserManager.Instance.UserData.Name)
                    {
                        PopupManager.Instance.ShowMessage("You've been appointed to guild master.", 
                            PopupTitle.Inbox, PopupType.OK, guildSceneReroad);
                    }
                    else
                    {
                        PopupManager.Instance.ShowMessage("Guild master changed.", 
                            PopupTitle.Inbox, PopupType.OK, guildSceneReroad);
                    }
                    break;
                case Type_MsgId.GLog_ManagerChange:
                    
                    if (logData.Name == UserManager.Instance.UserData.Name)
                    {
                        PopupManager.Instance.ShowMessage("You've been appointed to guild manager.",
                            PopupTitle.Inbox, PopupType.OK, guildSceneReroad);
                    }
                    else
                    {
                        PopupManager.Instance.ShowMessage("Guild manager changed.",
                            PopupTitle.Inbox, PopupType.OK, guildSceneReroad);
                    }
                    break;
                case Type_MsgId.GLog_MemberJoin:
                    PopupManager.Instance.ShowMessage(PopupNumber.Guild_Joined, guildSceneReroad, logData.Name);
                    break;

                case Type_MsgId.GLog_MemberLeave:
                    break;
            }
        }
    }

    /// <summary>
    /// Popup callback; reloads the Guild scene only when the value passed in is true.
    /// </summary>
    void guildSceneReroad(bool yes)
    {
        if(yes == true)
        {
            SceneManager.Instance.LoadScene("Guild", null, true);   
        }
    }


    /// <summary>
    /// populate guild member list
    /// </summary>
    void RequestGuildMemberData()
    {
        PacketGuildMember packet = new PacketGuildMember();
        // The user's GuildId is cast to the packet's int field.
        packet.Send.GuildId = (int)(UserManager.Instance.UserData.GuildId);
        NetworkManager.Instance.SendPacket(packet, RecvGuildMemberData);
    }

    void RecvGuildMemberData(PacketBase packet)
    {
        PacketGuildMember recvPacket = (PacketGuildMember)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // Each member starts at rank 1; MemberRankCalculator sets the real ranks just before
            // the broadcast.
            memberList = new List<GuildMember>();
            for (int i = 0; i < recvPacket.Recv.GuildMemberList.Count; i++)
            {
                GuildMember newMember = new GuildMember
                {
                    name = recvPacket.Recv.GuildMemberList[i].Name,

                    level = recvPacket.Recv.GuildMemberList[i].Level,
                    uniqueId = recvPacket.Recv.GuildMemberList[i].UserId.ToString(),
                    gatheredGP = recvPacket.Recv.GuildMemberList[i].Cp,
                    
                    LeaderCardsIllustId = recvPacket.Recv.GuildMemberList[i].LeaderCard,
                    memberRank = 1
                };

                // continuousDay is the day count Timestamp.ToTimeSpanDays gives for the member's
                // Created time, truncated to a whole number by the int cast.
                newMember.continuousDay = (int)Timestamp.ToTimeSpanDays(recvPacket.Recv.GuildMemberList[i].Created);

                // Position is decided in order: a name equal to the master name from the last
                // guild info, then a manager match by name, then a match of the user id against
                // guildManagerId; everyone else is a basic member.
                if (newMember.name.Equals(guildMasterName))
                {
                    newMember.memberPosition = GuildMember.Position.Master;
                }
                else if (guildManagerName != null && guildManagerName == newMember.name)
                {
                    newMember.memberPosition = GuildMember.Position.Manager;
                }
                else if (recvPacket.Recv.GuildMemberList[i].UserId.Equals(guildManagerId))
                {
                    newMember.memberPosition = GuildMember.Position.Manager;
                }
                else
                {
                    newMember.memberPosition = GuildMember.Position.BasicGuildMember;
                }

                newMember.lastLogonTime = recvPacket.Recv.GuildMemberList[i].LastLogin;

                // A leader card of 0 skips the card lookup and leaves LeaderCardsGrade at its
                // default.
                if (recvPacket.Recv.GuildMemberList[i].LeaderCard != 0)
                {
                    CardData card = LocalDataManager.Instance.TryGetData<CardData>(
                        LocalDataManager.Type.Card,
                        recvPacket.Recv.GuildMemberList[i].LeaderCard);

                    newMember.LeaderCardsGrade = card.Class;
                }
                
                memberList.Add(newMember);
            }

            transform.root.BroadcastMessage("OpenMemberPanel");
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMemberData.ToString(), MemberRankCalculator(memberList));
        }
    }

    /// <summary>
    /// Each member's rank is 1 plus the number of members with strictly more GP, so ties share a
    /// rank. For example, GP 50, 80 and 80 give ranks 3, 1 and 1. Each memberRank is reset to 1
    /// before counting.
    /// </summary>
    List<GuildMember> MemberRankCalculator(List<GuildMember> data)
    {
        for (int i = 0; i < data.Count; i++)
        {   
            data[i].memberRank = 1;
            for (int j = 0; j < data.Count; j++)
            {
                // Skipping by uniqueId also means two entries that share an id are not counted
                // against each other.
                if (data[i].uniqueId == data[j].uniqueId)
                {
                    continue;
                }
                else if (data[i].gatheredGP < data[j].gatheredGP)
                {
                    data[i].memberRank++;
                }
                else
                {
                    continue;
                }

            }           
        }       
        return data;
    }

    /// <summary>
    /// Change master..delegate role
    /// </summary>
    /// <param name="targetId"></param>
    void RequestDelegateMaster(string targetId)
    {
        PacketDelegateMaster packet = new PacketDelegateMaster();
        // targetId is a decimal user id in text form; Convert.ToInt32 throws on text that is not a
        // number.
        packet.Send.DelegateId = Convert.ToInt32(targetId);
        NetworkManager.Instance.SendPacket(packet, RecvGiveMasterAuth);
    }

    void RecvGiveMasterAuth(PacketBase packet)
    {
        PacketDelegateMaster recvPacket = (PacketDelegateMaster)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // Finds the new master's name in memberList by id string for the popup; the last match
            // wins, and no match leaves it empty.
            string targetName = string.Empty;
            for (int i = 0; i < memberList.Count; i++)
            {
                if (recvPacket.Send.DelegateId.ToString() == memberList[i].uniqueId)
                {
                    targetName = memberList[i].name;
                }
            }

            PopupManager.Instance.ShowMessage(PopupNumber.Guild_Delegate_Master_Result, masterAuthDelegate, targetName);

            // Mastership has been handed over, so the local rank drops to normal user and UI
            // receivers get the new master id right away; the popup callback then reloads the
            // scene.
            authData = GuildAuthority.Type_UserGuildAuthority.NormalUser;
            guildMasterId = recvPacket.Send.DelegateId;

            transform.root.BroadcastMessage("SetAuthority", 
                                            new AuthorityData { authRank = authData, MasterId = guildMasterId, ManagerId = guildManagerId });
        }
    }

    /// <summary>
    /// Reloads the Guild scene whatever value the popup passes in.
    /// </summary>
    void masterAuthDelegate(bool yes)
    {
        SceneManager.Instance.LoadScene("Guild", null, false);
    }

    void RequestDelegateManager(string targetId)
    {
        // A master appoints the target as manager with PacketSetGuildManager; a manager hands over
        // their own role with PacketDelegateManager; a normal user sends nothing.
        switch (authData)
        {
            case GuildAuthority.Type_UserGuildAuthority.Master:
                PacketSetGuildManager packet1 = new PacketSetGuildManager();
                packet1.Send.ManagerId = Convert.ToInt32(targetId);
                NetworkManager.Instance.SendPacket(packet1, RecvGiveManagerAuth);
                break;

            case GuildAuthority.Type_UserGuildAuthority.Manager:
                PacketDelegateManager packet2 = new PacketDelegateManager();
                packet2.Send.DelegateId = Convert.ToInt32(targetId);
                NetworkManager.Instance.SendPacket(packet2, RecvGiveManagerAuth);
                break;
        }

    }

    void RecvGiveManagerAuth(PacketBase packet)
    {
        // The reply is cast according to the current authData, so authData must keep its
        // request-time value until this runs. SetAuthority is broadcast after every reply,
        // successful or not.
        switch (authData)
        {
            case GuildAuthority.Type_UserGuildAuthority.Master:
                PacketSetGuildManager recvPacket1 = (PacketSetGuildManager)packet;
                if (recvPacket1.Recv.Result == 0)
                {
                    guildManagerId = recvPacket1.Send.ManagerId;
                    
                }
                break;

            case GuildAuthority.Type_UserGuildAuthority.Manager:
                PacketDelegateManager recvPacket2 = (PacketDelegateManager)packet;
                if (recvPacket2.Recv.Result == 0)
                {
                    // The manager has given the role away, so the rank drops to normal user and
                    // the Guild scene reloads.
                    guildManagerId = recvPacket2.Send.DelegateId;
                    authData = GuildAuthority.Type_UserGuildAuthority.NormalUser;
                    SceneManager.Instance.LoadScene("Guild", null, false);
                }
                break;
        }

        transform.root.BroadcastMessage("SetAuthority", new AuthorityData { authRank = authData, MasterId = guildMasterId, ManagerId = guildManagerId });
    }

    void RequestKickMember(string targetId)
    {
        PacketGuildMemberKick packet = new PacketGuildMemberKick();
        packet.Send.BanishId = Convert.ToInt32(targetId);
        NetworkManager.Instance.SendPacket(packet, RecvKickMember);
    }

    void RecvKickMember(PacketBase packet)
    {
        PacketGuildMemberKick recvPacket = (PacketGuildMemberKick)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // The reply also carries the guild's GuildCp, which is stored before the member list
            // is touched.
            UserManager.Instance.UserData.GuildCp = recvPacket.Recv.GuildCp;

            if (memberList == null)
            {
                return; //null ref
            }

            // Removes the kicked member by id string, then re-ranks the remaining members and
            // sends the list again.
            GuildMember deleteMember = null;
            for (int i = 0; i < memberList.Count; i++)
            {
                if (memberList[i].uniqueId == recvPacket.Send.BanishId.ToString())
                {
                    deleteMember = memberList[i];
                }
            }
            memberList.Remove(deleteMember);

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMemberData.ToString(), MemberRankCalculator(memberList));
            PopupManager.Instance.ShowMessage(deleteMember.name + " banished", PopupTitle.None, PopupType.OK);
        }
    }

    void RequestApplicantList()
    {

        // Only a master or manager may open the applicant list; a normal user gets a toast and no
        // request is sent.
        if (authData == GuildAuthority.Type_UserGuildAuthority.NormalUser)
        {
            PopupManager.Instance.ShowMessage("Do not have authority", PopupTitle.None, PopupType.Toast);
            return;
        }

        PacketGuildApplicantList packet = new PacketGuildApplicantList();
        NetworkManager.Instance.SendPacket(packet, RecvApplicantData);
    }

    void RecvApplicantData(PacketBase packet)
    {
        PacketGuildApplicantList recvPacket = (PacketGuildApplicantList)packet;

        if (recvPacket.Recv.Result == 0)
        {
            List<ApplicantData> applicantList = new List<ApplicantData>();

            for (int i = 0; i < recvPacket.Recv.GuildJoinList.Count; i++)
            {
                // Each applicant's leader card grade comes from the local card table, with the
                // card id cast to int for the lookup.
                CardData card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, (int)recvPacket.Recv.GuildJoinList[i].LeaderCard);

                ApplicantData applicant = new ApplicantData
                {
                    name = recvPacket.Recv.GuildJoinList[i].Name,
                    lv = recvPacket.Recv.GuildJoinList[i].Level,
                    uniqueId = recvPacket.Recv.GuildJoinList[i].UserId.ToString(),
                    leaderIllustId = recvPacket.Recv.GuildJoinList[i].LeaderCard.ToString(),
                    leaderGrade = card.Class
                };

                applicant.lastLogonTime = recvPacket.Recv.GuildJoinList[i].LastLogin;

                applicantList.Add(applicant);
            }

            transform.root.BroadcastMessage("OpenApplicantPanel");
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetApplicantList.ToString(), applicantList);
        }
    }

    void ConfirmApplicant(string serial)
    {
        PacketApplicantReply packet = new PacketApplicantReply();
        // serial is the applicant's user id as text, and Convert.ToUInt32 throws on text that is
        // not an unsigned number. CancelApplicant sends the same packet with Agree false.
        packet.Send.MemberId = Convert.ToUInt32(serial);
        packet.Send.Agree = true;
        NetworkManager.Instance.SendPacket(packet, RecvApplicantReply);
    }

    void CancelApplicant(string serial)
    {
        PacketApplicantReply packet = new PacketApplicantReply();
        packet.Send.MemberId = Convert.ToUInt32(serial);
        packet.Send.Agree = false;
        NetworkManager.Instance.SendPacket(packet, RecvApplicantReply);
    }

    void RecvApplicantReply(PacketBase packet)
    {
        // Whatever the reply, the applicant list is requested again so the panel shows the current
        // state.
        RequestApplicantList();
    }

    void RequestDefenceMonsterPageData()
    {
        // Two independent requests: the member list supplies this user's two shared monsters, and
        // the monster list supplies the five-slot defence party. RequestMyMonstersList needs both
        // replies to have arrived.
        PacketGuildMember packet = new PacketGuildMember();
        packet.Send.GuildId = (int)UserManager.Instance.UserData.GuildId;
        NetworkManager.Instance.SendPacket(packet, RecvGuildShareMonsterData);
        
        PacketGuildMonsterList packet2 = new PacketGuildMonsterList();
        packet2.Send.GuildId = UserManager.Instance.UserData.GuildId;
        NetworkManager.Instance.SendPacket(packet2, RecvDefenceMonsterMain);
    }

    void RecvGuildShareMonsterData(PacketBase packet)
    {
        PacketGuildMember recvPacket = (PacketGuildMember)packet;

        if (recvPacket.Recv.Result == 0)
        {
            transform.root.BroadcastMessage("OpenMonsterSettingPanel", SendMessageOptions.DontRequireReceiver);

            for (int i = 0; i < recvPacket.Recv.GuildMemberList.Count; i++)
            {
                // Only the entry whose UserId matches this user is used, and its MonsterList must
                // have rows 0 and 1.
                if (recvPacket.Recv.GuildMemberList[i].UserId == UserManager.Instance.UserId)
                {
                    UserSharedMonsters = recvPacket.Recv.GuildMemberList[i].MonsterList;

                    UserSharedMonsterList.Clear();

                    UserSharedMonsterList.Add(
                        new SharedMonTemp
                    {
                        Serial = UserSharedMonsters[0][0],
                        Index = (int)UserSharedMonsters[0][1],
                        Size= (int)UserSharedMonsters[0][2]
                    });

                    UserSharedMonsterList.Add(
                        new SharedMonTemp
                        {
                            Serial = UserSharedMonsters[1][0],
                            Index = (int)UserSharedMonsters[1][1],
                            Size = (int)UserSharedMonsters[1][2]
                        });
                }
            }

            // This local list hides the monsters field, so the defence party is not changed here.
            // A row whose pet index is 0 becomes a placeholder with illustId "0"; other rows are
            // filled from a copy of the pet table entry, using the serial, index and size from the
            // row.
            if (UserSharedMonsters != null)
            {
                List<GuildDefenceMonster> monsters = new List<GuildDefenceMonster>();
                monsters.Capacity = 2;
                for (int i = 0; i < UserSharedMonsters.Count; i++)
                {
                    if (UserSharedMonsters[i][1] > 0)
                    {
                        PetData monster = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, (int)UserSharedMonsters[i][1]).Copy();
                        monster.Id = UserSharedMonsters[i][0];
                        monster.Index = (int)UserSharedMonsters[i][1];
                        monster.Size = (int)UserSharedMonsters[i][2];

                        GuildDefenceMonster m = new GuildDefenceMonster
                        {
                            attack = monster.Attack,
                            attribute = monster.Attribute,
                            grade = monster.Class,
                            hp = monster.Hp,
                            illustId = monster.Index.ToString(),
                            skin = monster.SkinTypeStr,
                            multipleAttack = monster.MultipleAttackCount,
                            size = monster.Size,
                            sizeText = monster.SizeType.ToString(),
                            uniqueId = monster.Id.ToString(),
                            name = monster.Name,
                            ownerId = UserManager.Instance.UserId.ToString()
                        };

                        monsters.Add(m);
                    }
                    else
                    {
                        GuildDefenceMonster m = new GuildDefenceMonster
                        {
                            illustId = "0"
                        };

                        monsters.Add(m);
                    }
                }

                transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetSharedMonsterList.ToString(), monsters, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Lists the user's pets that can fill the clicked shared slot, leaving out any pet already in
    /// one of the five defence slots or in either shared slot. monsters must hold at least five
    /// entries, and a null uniqueId converts to 0 in Convert.ToUInt64.
    /// </summary>
    void RequestMyMonstersList(int cardPos) // invoke when card pos clicked
    {
        List<GuildDefenceMonster> myMonsters = new List<GuildDefenceMonster>();
        currentSelectedShareMonsterPos = cardPos;
        List<PetData> list = UserManager.Instance.GetPetList();
        GuildDefenceMonster monster;

        for (int i = 0; i < list.Count; i++)
        {
            PetData data = list[i];

            if (data.Id.Equals(Convert.ToUInt64(monsters[0].uniqueId)))
            {
                continue;
            }
            if (data.Id.Equals(Convert.ToUInt64(monsters[1].uniqueId)))
            {
                continue;
            }
            if (data.Id.Equals(Convert.ToUInt64(monsters[2].uniqueId)))
            {
                continue;
            }
            if (data.Id.Equals(Convert.ToUInt64(monsters[3].uniqueId)))
            {
                continue;
            }
            if (data.Id.Equals(Convert.ToUInt64(monsters[4].uniqueId)))
            {
                continue;
            }

            if (data.Id == UserSharedMonsters[0][0] || data.Id == UserSharedMonsters[1][0])
            {
                continue;
            }

            monster = new GuildDefenceMonster();

            monster.illustId = data.Index.ToString();
            monster.grade = data.Class;
            monster.name = data.Name;
            monster.hp = data.Hp;
            monster.attack = data.Attack;
            monster.size = data.Size;
            monster.sizeText = data.SizeType.ToString();
            monster.uniqueId = data.Id.ToString();

            myMonsters.Add(monster);
        }
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetMyMonstersList.ToString(), myMonsters);
    }
    
    /// <summary>
    /// Sends both shared slots: the picked serial at the clicked position and the other slot's
    /// serial from UserSharedMonsterList. Example: position 1 with serial "123" sends the first
    /// slot's serial followed by 123. The clicked raw row is zeroed locally, and no reply handler
    /// is given.
    /// </summary>
    void SelectDefenceMonster(string monsterSerial)
    {
        PacketSetGuildShareMonster packet = new PacketSetGuildShareMonster();
        packet.Send.MonsterIdList = new List<ulong>();
        packet.Send.MonsterIdList.Add(0);
        packet.Send.MonsterIdList.Add(0);

        switch (currentSelectedShareMonsterPos)
        {
            case 0:
                UserSharedMonsters[0][0] = 0;
                UserSharedMonsters[0][1] = 0;
                UserSharedMonsters[0][2] = 0;
                packet.Send.MonsterIdList[0] = Convert.ToUInt64(monsterSerial);
                packet.Send.MonsterIdList[1] = UserSharedMonsterList[1].Serial;
                break;

            case 1:
                UserSharedMonsters[1][0] = 0;
                UserSharedMonsters[1][1] = 0;
                UserSharedMonsters[1][2] = 0;
                packet.Send.MonsterIdList[1] = Convert.ToUInt64(monsterSerial);
                packet.Send.MonsterIdList[0] = UserSharedMonsterList[0].Serial;
                break;
        }

        packet.Send.MonsterIdList[currentSelectedShareMonsterPos] = Convert.ToUInt64(monsterSerial);
        NetworkManager.Instance.SendPacket(packet, null);
    }

    void RecvDefenceMonsterMain(PacketBase packet)  //defence monster panel
    {
        // The party list is replaced even when Result is non-zero; it then stays empty and nothing
        // is broadcast.
        PacketGuildMonsterList recvPacket = (PacketGuildMonsterList)packet;

        if (monsters != null)
        {
            monsters.Clear();
        }
        
        monsters = new List<GuildDefenceMonster>();

        if (recvPacket.Recv.Result == 0)
        {
            for (int i = 0; i < recvPacket.Recv.GuildMonsterList.Count; i++)
            {
                GuildDefenceMonster monster = new GuildDefenceMonster();
                // Rows are owner id, serial, pet index, size. A zero serial still adds an empty
                // entry so slot positions stay aligned.
                if (recvPacket.Recv.GuildMonsterList[i][1] != 0)
                {
                    PetData petTemp = LocalDataManager.Instance.TryGetData<PetData>(
                                                LocalDataManager.Type.Pet, (int)recvPacket.Recv.GuildMonsterList[i][2]);

                    PetData pet = new PetData();
                    pet = petTemp.Copy();

                    pet.Id = recvPacket.Recv.GuildMonsterList[i][1];
                    pet.Index = (int)recvPacket.Recv.GuildMonsterList[i][2];
                    pet.Size = (int)recvPacket.Recv.GuildMonsterList[i][3];

                    monster.name = pet.Name;
                    monster.uniqueId = pet.Id.ToString();
                    monster.illustId = pet.Index.ToString();
                    monster.grade = pet.Class;
                    monster.attribute = pet.Attribute;
                    // Party members show level 1; all other stats come from the copied pet table
                    // entry.
                    monster.lv = 1;
                    monster.hp = pet.Hp;
                    monster.attack = pet.Attack;
                    monster.skin = pet.SkinType.ToString();
                    monster.multipleAttack = pet.MultipleAttackCount;
                    monster.size = pet.Size;
                    monster.sizeText = pet.SizeType.ToString();
                    monster.ownerId = ((int)recvPacket.Recv.GuildMonsterList[i][0]).ToString();
                }
                else
                {
                    Debug.Log("Defence monster slot " + i + " is 0/null");
                }

                monsters.Add(monster);
            }

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetDefenceMonsterList.ToString(), monsters, SendMessageOptions.DontRequireReceiver);
        }
    }

    void RequestGuildMonsterData()
    {
        PacketGuildMember packet = new PacketGuildMember();
        packet.Send.GuildId = (int)UserManager.Instance.UserData.GuildId;
        NetworkManager.Instance.SendPacket(packet, RecvGuildMonsterChangeSceneData);
    }

    void RecvGuildMonsterChangeSceneData(PacketBase packet)
    {
        PacketGuildMember recvPacket = (PacketGuildMember)packet;

        if (recvPacket.Recv.Result == 0)
        {
            if (guildDefenceMonsterList != null)
            {
                guildDefenceMonsterList.Clear();
            }
            guildDefenceMonsterList = new List<GuildDefenceMonster>();

            // Each member contributes up to two monsters; rows whose serial is 0 are left out.
            // Rows here are serial, pet index, size.
            for (int i = 0; i < recvPacket.Recv.GuildMemberList.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    GuildDefenceMonster monster = new GuildDefenceMonster();
                    if (recvPacket.Recv.GuildMemberList[i].MonsterList[j][0] != 0)
                        {
                        PetData petTemp = LocalDataManager.Instance.TryGetData<PetData>(
                                                    LocalDataManager.Type.Pet, (int)recvPacket.Recv.GuildMemberList[i].MonsterList[j][1]).Copy();

                        petTemp.Id = recvPacket.Recv.GuildMemberList[i].MonsterList[j][0];
                        petTemp.Index = (int)recvPacket.Recv.GuildMemberList[i].MonsterList[j][1];
                        petTemp.Size = (int)recvPacket.Recv.GuildMemberList[i].MonsterList[j][2];

                        monster.uniqueId = recvPacket.Recv.GuildMemberList[i].MonsterList[j][0].ToString();
                        monster.illustId = recvPacket.Recv.GuildMemberList[i].MonsterList[j][1].ToString();
                        monster.size = recvPacket.Recv.GuildMemberList[i].MonsterList[j][2];
                        monster.size *= 0.001f;
                        monster.ownerName = recvPacket.Recv.GuildMemberList[i].Name;
                        monster.name = petTemp.Name;
                        monster.grade = petTemp.Class;
                        monster.attribute = petTemp.Attribute;
                        monster.hp = petTemp.Hp;
                        monster.attack = petTemp.Attack;
                        monster.skin = petTemp.SkinType.ToString();
                        monster.multipleAttack = petTemp.MultipleAttackCount;
                        monster.size = petTemp.Size;
                        monster.sizeText = petTemp.SizeType.ToString();
                        monster.ownerId = recvPacket.Recv.GuildMemberList[i].UserId.ToString();
                        guildDefenceMonsterList.Add(monster);
                    }
                }
            }
                
            // The sort choice persists in PlayerPrefs. The names Grade and HP are mapped to the
            // SortType names Class and Hp before parsing, and Grade is also what the default
            // branch stores. A missing key stores that default and sorts by class.
            string referenceKey = "CandidateGuildDefenceMonsterSortType";
            SortType sortType;

            string valueGet;
            if (PlayerPrefs.HasKey(referenceKey))
            {
                valueGet = PlayerPrefs.GetString(referenceKey);
                if (valueGet.Equals("Grade"))
                {
                    valueGet = "Class";
                }
                if (valueGet.Equals("HP"))
                {
                    valueGet = "Hp";
                }
                sortType = (SortType)(int)Enum.Parse(typeof(SortType), valueGet);
            }
            else
            {
                PlayerPrefs.SetString(referenceKey, UI.EnabledSortType.Grade.ToString());
                sortType = SortType.Class;
            }

            // Class, Attack and Hp sort descending, Attribute ascending. List.Sort is not stable,
            // so entries with equal keys may change order.
            switch (sortType)
            {
                case SortType.Class:
                    guildDefenceMonsterList.Sort((card1, card2) => (-1 * card1.grade.CompareTo(card2.grade)));
                    break;

                case SortType.Attack:
                    guildDefenceMonsterList.Sort((card1, card2) => (-1 * card1.attack.CompareTo(card2.attack)));
                    break;

                case SortType.Hp:
                    guildDefenceMonsterList.Sort((card1, card2) => (-1 * card1.hp.CompareTo(card2.hp)));
                    break;

                case SortType.Attribute:
                    guildDefenceMonsterList.Sort((card1, card2) => card1.attribute.CompareTo(card2.attribute));
                    break;
            }

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMonsterDataList.ToString(), guildDefenceMonsterList);
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMonsterParty.ToString(), monsters);
        }
    }
            
    /// <summary>
    /// Places a chosen candidate into a slot of the local party. If the same monster, matched by
    /// uniqueId and ownerId, already sits in a slot, that slot is emptied first so it appears once.
    /// Nothing is sent until ApplyChangeDefenceMonster runs.
    /// </summary>
    void ChangeDefenceMonster(DefenceMonsterThumbnailData changedMonsterData)
    {
        if (monsters == null)
        {
            return;
        }

        for (int i = 0; i < monsters.Count; i++)
        {
            if (monsters[i].uniqueId == changedMonsterData.monsterThumbnail.UniqueIdValue
                && monsters[i].ownerId == changedMonsterData.monsterThumbnail.OwnerIdValue)
            {
                monsters[i].ownerId = "0";
                monsters[i].uniqueId = null;
                monsters[i].illustId = "0";
                monsters[i].grade = 0;
                monsters[i].attribute = Type_Attribute.Error;
                monsters[i].attack = 0;
                monsters[i].hp = 0;

                break;
            }
        }

        monsters[changedMonsterData.slot].ownerId = changedMonsterData.monsterThumbnail.OwnerIdValue;
        monsters[changedMonsterData.slot].uniqueId = changedMonsterData.monsterThumbnail.UniqueIdValue;
        monsters[changedMonsterData.slot].illustId = changedMonsterData.monsterThumbnail.IllustIdValue;
        monsters[changedMonsterData.slot].grade = changedMonsterData.monsterThumbnail.CardClassValue;
        monsters[changedMonsterData.slot].attribute = changedMonsterData.monsterThumbnail.AttributeValue;
        monsters[changedMonsterData.slot].size = changedMonsterData.monsterThumbnail.SizeValue;

        // Attack and hp come from the pet table entry for the new illustId, with the slot's size
        // set on the copy first.
        PetData petTemp = LocalDataManager.Instance.TryGetData<PetData>(
                                    LocalDataManager.Type.Pet, Convert.ToInt32(monsters[changedMonsterData.slot].illustId)).Copy();

        petTemp.Size = (int)monsters[changedMonsterData.slot].size;

        monsters[changedMonsterData.slot].attack = petTemp.Attack;
        monsters[changedMonsterData.slot].hp = petTemp.Hp;

        monsterChanged = true;

        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMonsterParty.ToString(), monsters);
    }

    void ApplyChangeDefenceMonster()
    {
        // Sends only while a local edit is pending; the flag is cleared before sending.
        if (monsterChanged)
        {
            //send packet to server
            PacketSetGuildDefenceMonsters packet = new PacketSetGuildDefenceMonsters();
            packet.Send.GuildMonsterList = new List<List<int>>();

            // Five rows of owner id and serial are sent; a slot without a uniqueId, or beyond the
            // end of the list, sends 0, 0.
            for (int i = 0; i < 5; i++) //5 is count
            {
                if (monsters != null && monsters.Count > i && monsters[i].uniqueId != null)
                {
                    packet.Send.GuildMonsterList.Add(new List<int>());
                    packet.Send.GuildMonsterList[i].Add(Convert.ToInt32(monsters[i].ownerId));
                    packet.Send.GuildMonsterList[i].Add(Convert.ToInt32(monsters[i].uniqueId));

                }
                else
                {
                    packet.Send.GuildMonsterList.Add(new List<int>());
                    packet.Send.GuildMonsterList[i].Add(0);
                    packet.Send.GuildMonsterList[i].Add(0);
                }
            }

            monsterChanged = false;
            NetworkManager.Instance.SendPacket(packet, RecvChangeDefMonsters);
        }
    }

    void RecvChangeDefMonsters(PacketBase packet)
    {
        PacketSetGuildDefenceMonsters recvPacket = (PacketSetGuildDefenceMonsters)packet;
       
        if (recvPacket.Recv.Result == 0)
        {
            // Rebuilds the five slots from the server's confirmation. Rows are owner id, serial,
            // pet index, size; the pet table entry is found through the candidate list's illustId
            // for that serial, and a serial not found there gives an empty slot.
            // guildDefenceMonsterList must already be loaded.
            List<GuildDefenceMonster> tempList = new List<GuildDefenceMonster>();
            for (int i = 0; i < 5; i++) //5 is count
            {
                int tempIllustId = 0;
                int guildMonsterListUniqueId = recvPacket.Recv.GuildMonsterList[i][1];
                for (int k = 0; k < guildDefenceMonsterList.Count; k++)
                {
                    if (guildDefenceMonsterList[k].uniqueId.Equals(guildMonsterListUniqueId.ToString()))
                    {
                        tempIllustId = Convert.ToInt32(guildDefenceMonsterList[k].illustId);
                        break;
                    }
                }

                GuildDefenceMonster m = new GuildDefenceMonster();
                if (tempIllustId != 0)
                {
                    PetData petTemp = LocalDataManager.Instance.TryGetData<PetData>(
                                                LocalDataManager.Type.Pet, tempIllustId).Copy();

                    petTemp.Index = recvPacket.Recv.GuildMonsterList[i][2];
                    petTemp.Size = recvPacket.Recv.GuildMonsterList[i][3];

                    m.uniqueId = recvPacket.Recv.GuildMonsterList[i][1].ToString();
                    m.illustId = recvPacket.Recv.GuildMonsterList[i][2].ToString();
                    m.size = recvPacket.Recv.GuildMonsterList[i][3];
                    m.size *= 0.001f;
                    m.name = petTemp.Name;
                    m.grade = petTemp.Class;
                    m.attribute = petTemp.Attribute;
                    m.hp = petTemp.Hp;
                    m.attack = petTemp.Attack;
                    m.skin = petTemp.SkinType.ToString();
                    m.multipleAttack = petTemp.MultipleAttackCount;
                    m.size = petTemp.Size;
                    m.sizeText = petTemp.SizeType.ToString();
                    m.ownerId = recvPacket.Recv.GuildMonsterList[i][0].ToString();
                }

                tempList.Add(m);
            }

            monsters = tempList;

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMonsterParty.ToString(), monsters);
        }
        else
        {
            // On failure, pressing OK reloads the candidate list and the party through
            // RefreshMonsterList.
            PopupManager.Instance.ShowMessage("Defence monster changing is failed", 
                PopupTitle.None, PopupType.OK, RefreshMonsterList);
        }
    }

    void RefreshMonsterList(bool yes)
    {
        RequestGuildMonsterData();
    }

    /// <summary>
    /// Clears all five slots on the server with 0, 0 rows and drops any pending local edit; the
    /// reply rebuilds the party the same way as an apply.
    /// </summary>
    void ReleaseDefenceMonster()
    {
        PacketSetGuildDefenceMonsters packet = new PacketSetGuildDefenceMonsters();
        packet.Send.GuildMonsterList = new List<List<int>>();
        for (int i = 0; i < 5; i++) //5 is count
        {
            packet.Send.GuildMonsterList.Add(new List<int>());
            packet.Send.GuildMonsterList[i].Add(0);
            packet.Send.GuildMonsterList[i].Add(0);
            packet.Send.GuildMonsterList[i][0] = 0;
            packet.Send.GuildMonsterList[i][1] = 0;

        }

        monsterChanged = false;
        NetworkManager.Instance.SendPacket(packet, RecvChangeDefMonsters);
    }

    /// <summary>
    /// Saves the chosen sort under the same key RecvGuildMonsterChangeSceneData reads, then sorts
    /// again and re-sends the candidate list.
    /// </summary>
    void DefenceMonsterRefresh(SortType type)
    {
        string referenceKey = "CandidateGuildDefenceMonsterSortType";

        PlayerPrefs.SetString(referenceKey, type.ToString());

        switch (type)
        {
            case SortType.Class:
                guildDefenceMonsterList.Sort((card1, card2) => (-1 * card1.grade.CompareTo(card2.grade)));
                break;

            case SortType.Attack:
                guildDefenceMonsterList.Sort((card1, card2) => (-1 * card1.attack.CompareTo(card2.attack)));
                break;

            case SortType.Hp:
                guildDefenceMonsterList.Sort((card1, card2) => (-1 * card1.hp.CompareTo(card2.hp)));
                break;

            case SortType.Attribute:
                guildDefenceMonsterList.Sort((card1, card2) => card1.attribute.CompareTo(card2.attribute));
                break;
        }

        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMonsterDataList.ToString(), guildDefenceMonsterList);
    }

    // after search guild,,,,,
    void SignUpGuild(uint targetGuildId)
    {
        // Like guild creation, the join request carries the ids of the user's two largest pets.
        PacketGuildJoinRequest packet = new PacketGuildJoinRequest();
        packet.Send.GuildId = targetGuildId;
        packet.Send.MonsterIdList = GetHighestGradeMonsters(2);
        NetworkManager.Instance.SendPacket(packet, RecvGuildSignup);
    }

    void RecvGuildSignup(PacketBase packet)
    {
        PacketGuildJoinRequest recvPacket = (PacketGuildJoinRequest)packet;

        if (recvPacket.Recv.Result == 0)
        {
            PopupManager.Instance.ShowMessage(PopupNumber.Guild_Join);
        }
        else
        {
            PopupManager.Instance.ShowMessage(PopupNumber.Request_Failed);
        }
    }

    void RequestGuildSettingData()
    {
        // Built from the cached guild snapshot without a request; the local named data hides the
        // field, hence the this.data reads.
        GuildSettingData data = new GuildSettingData
        {
            stance = this.data.policy,
            guildDescription = this.data.guildDescription,
            guildMemo = this.data.guildMemo,
            guildBattleDay = this.data.guildBattleWeek
        };

        transform.root.BroadcastMessage("OpenGuildSettingPanel");
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildSettingData.ToString(), data);
    }

    void ChangeGuildStance(Type_GuildPolicy policy)
    {
        PacketSetGuildPolicy packet = new PacketSetGuildPolicy();
        packet.Send.Policy = (int)policy;
        NetworkManager.Instance.SendPacket(packet, RecvChangeGuildPolicy);
    }
    
    void RecvChangeGuildPolicy(PacketBase packet)
    {
        PacketSetGuildPolicy recvPacket = (PacketSetGuildPolicy)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // The cache takes the sent value once the server reports success, and the popup
            // confirms the change.
            this.data.policy = (Type_GuildPolicy)recvPacket.Send.Policy;
            PopupManager.Instance.ShowMessage(PopupNumber.Guild_StanceChanged);
        }
    }
    
    void ChangeGuildDescription(string comment)
    {
        PacketSetGuildComment packet = new PacketSetGuildComment();
        packet.Send.Comment = comment;
        NetworkManager.Instance.SendPacket(packet, RecvSetGuildComment);
    }

    void RecvSetGuildComment(PacketBase packet)
    {
        PacketSetGuildComment recvPacket = (PacketSetGuildComment)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // The cache takes the sent comment, and the settings panel gets fresh data so it shows
            // the new text.
            this.data.guildDescription = recvPacket.Send.Comment;

            GuildSettingData guildSettingData = new GuildSettingData
            {
                guildBattleDay = this.data.guildBattleWeek,
                guildDescription = this.data.guildDescription,
                guildMemo = this.data.guildMemo,
                stance = this.data.policy
            };

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildSettingData.ToString(), guildSettingData);
            PopupManager.Instance.ShowMessage(PopupNumber.Guild_Memo);
        }
    }
    
    void ChangeGuildMemo(string memo)
    {
        PacketSetGuildMemo packet = new PacketSetGuildMemo();
        packet.Send.Memo = memo;
        NetworkManager.Instance.SendPacket(packet, RecvSetGuildMemo);
    }

    void RecvSetGuildMemo(PacketBase packet)
    {
        PacketSetGuildMemo recvPacket = (PacketSetGuildMemo)packet;

        if (recvPacket.Recv.Result == 0)
        {
            this.data.guildMemo = recvPacket.Send.Memo;
            
            GuildSettingData guildSettingData = new GuildSettingData
            {
                stance = this.data.policy,
                guildDescription = this.data.guildDescription,
                guildMemo = this.data.guildMemo,
                guildBattleDay = this.data.guildBattleWeek
            };

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildSettingData.ToString(), guildSettingData);
            PopupManager.Instance.ShowMessage(PopupNumber.Guild_Memo);
        }
    }

    void RequestLeaveGuild()
    {
        // A master can leave only by disbanding, which is allowed when they are the sole member; a
        // manager cannot leave while the guild has a league id; a normal user leaves directly.
        switch (authData)
        {
            case GuildAuthority.Type_UserGuildAuthority.Master:
                if (data.memberCount > 1)
                {
                    PopupManager.Instance.ShowMessage(PopupNumber.Guild_Leave_Error01);
                }
                else
                {
                    PacketGuildDisband packet3 = new PacketGuildDisband();
                    NetworkManager.Instance.SendPacket(packet3, RecvGuildDisbandResult);
                }                
                break;

            case GuildAuthority.Type_UserGuildAuthority.Manager:
                if (data.leagueId != 0)
                {
                    PopupManager.Instance.ShowMessage(PopupNumber.Guild_Leave_Error02);
                }
                else
                {
                    PacketGuildLeave packet = new PacketGuildLeave();
                    NetworkManager.Instance.SendPacket(packet, RecvGuildLeaveResult);
                }
                break;

            case GuildAuthority.Type_UserGuildAuthority.NormalUser:
                PacketGuildLeave packet2 = new PacketGuildLeave();
                NetworkManager.Instance.SendPacket(packet2, RecvGuildLeaveResult);
                break;
        }
    }

    void RecvGuildLeaveResult(PacketBase packet)
    {
        PacketGuildLeave recvPacket = (PacketGuildLeave)packet;
        if (recvPacket.Recv.Result == 0)
        {
            // Success leaves guild chat and clears the local guild id and name, the same steps as
            // a disband.
            LogManager.Instance.GuildChatLeave();
            LogManager.Instance.AddLocalMsg(LogText.My_Left_the_guild);
            UserManager.Instance.UserData.GuildId = 0;
            UserManager.Instance.UserData.GuildName = string.Empty;
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SuccessLeaveGuild.ToString());
        }
    }

    void RecvGuildDisbandResult(PacketBase packet)
    {
        PacketGuildDisband recvPacket = (PacketGuildDisband)packet;
        if (recvPacket.Recv.Result == 0)
        {
            LogManager.Instance.GuildChatLeave();
            LogManager.Instance.AddLocalMsg(LogText.My_Left_the_guild);
            UserManager.Instance.UserData.GuildId = 0;
            UserManager.Instance.UserData.GuildName = string.Empty;
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SuccessLeaveGuild.ToString());
        }
        else
        {
            PopupManager.Instance.ShowMessage("You can't leave the guild.", PopupTitle.None, PopupType.OK);
        }
    }


    //Guild battle days
    void RequestGuildBattleDayData()
    {
        // guildBattleWeek is passed to the UI as stored, with no request.
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildBattleDayData.ToString(), data.guildBattleWeek);
    }

    void ChangeGuildBattleDay(int bitDay)
    {
        PacketChangeGuildBattleDays packet = new PacketChangeGuildBattleDays();
        packet.Send.BattleWeek = bitDay;
        NetworkManager.Instance.SendPacket(packet, RecvGuildBattleDaysSetting);
    }

    void RecvGuildBattleDaysSetting(PacketBase packet)
    {
        PacketChangeGuildBattleDays recvPacket = (PacketChangeGuildBattleDays)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // After success the cache takes the sent value, then battle day data and full settings
            // data are broadcast.
            data.guildBattleWeek = recvPacket.Send.BattleWeek;
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildBattleDayData.ToString(), data.guildBattleWeek);
            data.guildBattleWeek = recvPacket.Send.BattleWeek;
            GuildSettingData guildSettingData = new GuildSettingData
            {
                stance = this.data.policy,
                guildDescription = this.data.guildDescription,
                guildMemo = this.data.guildMemo,
                guildBattleDay = this.data.guildBattleWeek
            };
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildSettingData.ToString(), guildSettingData);
        }
    }

    public class GuildFacilityExpData
    {
        public int level;
        public int needForNextLevel;
    }        

    /// <summary>
    /// The facility panel needs the stuff amounts only RecvRefresh copies, so guild info is
    /// refreshed and the panel is built in ResultGuildFacilityData afterwards. The continuation
    /// must be queued before RecvRefresh runs; with GuildId 0 no request is sent and it stays
    /// queued.
    /// </summary>
    void RequestGuildFacilityData()
    {
        RefreshGuildInfo();
        _NextMethod = ResultGuildFacilityData;
    }

    void ResultGuildFacilityData()
    {
        GuildFacilityData data = new GuildFacilityData
        {
            gp = this.data.gp,
            guildMaterial = this.data.guildMaterial,

            alterStuff = this.data.alterStuff,
            alterLv = this.data.alterLv,
            clinicStuff = this.data.hospitalStuff,
            clinicLv = this.data.hospitalLv,
            gymStuff = this.data.gymStuff,
            gymLv = this.data.gymLv,
            canteenStuff = this.data.restaurantStuff,
            canteenLv = this.data.restaurantLv
        };

        // Each bonus is the level times its per-level value, for example hospital level 3 with 0.5
        // per level gives "1.50".
        data.alterBonus = (this.data.alterLv * altarBonusMpPerLevel).ToString();
        data.clinicBonus = (this.data.hospitalLv * hospitalBonusHpPerLevel).ToString("f2");
        data.gymBonus = (this.data.gymLv * gymBonusPerAttackLevel).ToString("f2");
        data.canteenBonus1 = (this.data.restaurantLv * restaurantBonusHeroHealthPerLevel).ToString();
        // Cycles from 1 to 25 with the level: level 1 gives 1, 25 gives 25, 26 gives 1 and 50
        // gives 25; level 0 gives 0 because the C# remainder keeps the dividend's sign.
        data.canteenBonus2 = (((this.data.restaurantLv - 1) % 25) + 1).ToString();

        transform.root.BroadcastMessage("OpenGuildFacilityPanel");
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildFacilityData.ToString(), data);
    }

    /// <summary>
    /// donateDatas holds the facility name and then the amount; Enum.Parse and Convert.ToInt32
    /// throw on text they cannot read.
    /// </summary>
    void DonateFacility(string[] donateDatas)
    {
        PacketGuildFacilityDonate packet = new PacketGuildFacilityDonate();

        packet.Send.Facility = (int)Enum.Parse(typeof(Type_GuildFacility), donateDatas[0]);
        packet.Send.DonationStuff = Convert.ToInt32(donateDatas[1]);

        NetworkManager.Instance.SendPacket(packet, RecvDonateResultPacket);
    }


    void RecvDonateResultPacket(PacketBase packet)
    {
        PacketGuildFacilityDonate recvPacket = (PacketGuildFacilityDonate)packet;

        if (recvPacket.Recv.Result == 0)
        {
            // Queued here and run at the end of the method, so the facility panel is rebuilt from
            // the updated stuff amounts and levels.
            _NextMethod = ResultGuildFacilityData;
            UserManager.Instance.UserData.GuildStuff = recvPacket.Recv.UserGuildStuff;
            transform.root.BroadcastMessage("guildMaterialCountLabelIs", UserManager.Instance.UserData.GuildStuff);
            data.guildMaterial = recvPacket.Recv.UserGuildStuff;

            data.alterStuff = recvPacket.Recv.AltarStuff;
            data.hospitalStuff = recvPacket.Recv.ClinicStuff;
            data.gymStuff = recvPacket.Recv.GymStuff;
            data.restaurantStuff = recvPacket.Recv.CanteenStuff;


            // Levels are derived again from the stuff amounts through GuildUtil; when any of them
            // differs from the cache, all four are replaced and the popup names the new level and
            // plays the upgrade effect on OK.
            if (data.alterLv != GuildUtil.GetGuildFacilitiesStuffPerLevel(data.alterStuff) ||
                data.gymLv != GuildUtil.GetGuildFacilitiesStuffPerLevel(data.gymStuff) ||
                data.hospitalLv != GuildUtil.GetGuildFacilitiesStuffPerLevel(data.hospitalStuff) ||
                data.restaurantLv != GuildUtil.GetGuildFacilitiesStuffPerLevel(data.restaurantStuff))
            {
                data.alterLv = GuildUtil.GetGuildFacilitiesStuffPerLevel(data.alterStuff);
                data.gymLv = GuildUtil.GetGuildFacilitiesStuffPerLevel(data.gymStuff);
                data.hospitalLv = GuildUtil.GetGuildFacilitiesStuffPerLevel(data.hospitalStuff);
                data.restaurantLv = GuildUtil.GetGuildFacilitiesStuffPerLevel(data.restaurantStuff);

                nextEffectPos = (Type_GuildFacility)recvPacket.Send.Facility;

                PopupManager.Instance.ShowMessage("You have donated\n" + recvPacket.Send.DonationStuff + " to " + (Type_GuildFacility)recvPacket.Send.Facility +
                    ".\n\n " + (Type_GuildFacility)recvPacket.Send.Facility + " 's level has\n increased to " + GetFacilityLevel(recvPacket.Send.Facility) + ".", PopupTitle.Inbox, PopupType.OK, ShowDonateEffect);
            }
            else
            {
                PopupManager.Instance.ShowMessage("You have donated\n " + recvPacket.Send.DonationStuff + " to " + (Type_GuildFacility)recvPacket.Send.Facility + ".", PopupTitle.Inbox, PopupType.OK);
            }
        }

        if (_NextMethod != null)
        {
            _NextMethod();
        }

        _NextMethod = null;
    }

    /// <summary>
    /// An unknown facility value falls back to the altar level.
    /// </summary>
    int GetFacilityLevel(int facility)
    {
        switch (((Type_GuildFacility)facility))
        {
            case Type_GuildFacility.Altar:
                return data.alterLv;
            case Type_GuildFacility.Gym:
                return data.gymLv;
            case Type_GuildFacility.Clinic:
                return data.hospitalLv;
            case Type_GuildFacility.Canteen:
                return data.restaurantLv;
            default:
                return data.alterLv;
        }
    }
    
    void ShowDonateEffect(bool yes)
    {
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.GuildFacilityUpgraded.ToString(), nextEffectPos);
    }

    void RecvChangeGuildBattleStat(LogManager.LogData logData)
    {
        if (logData.MessageType == LogManager.LogType.GBattle)
        {
            switch (logData.ServerMessageType)
            {
                case Type_MsgId.GLog_Prayer:
                    // A different user continues the combo at comboCount + 1, while the same user
                    // again restarts it at 1. Both counts are kept for the next event.
                    if (logData.Name != lastComboUserName)
                    {
                        lastComboUserName = logData.Name;
                        transform.parent.BroadcastMessage("SuccessPray", 
                            new GuildBattleDataReceiver.GuildPrayData { 
                            PrayerCount = ++prayerCount, ComboCount = ++comboCount, PrayerExpire = PRAYER_TIME });
                    }
                    else
                    {
                        transform.parent.BroadcastMessage("SuccessPray", 
                            new GuildBattleDataReceiver.GuildPrayData { 
                                PrayerCount = ++prayerCount, ComboCount = comboCount = 1, PrayerExpire = PRAYER_TIME });
                    }
                    break;

                // Cheers follow the same combo rule as prayers and carry CheerCount -1, with no
                // prayer fields.
                case Type_MsgId.GLog_Cheer:

                    if (logData.Name != lastComboUserName)
                    {
                        lastComboUserName = logData.Name;
                        transform.parent.BroadcastMessage("SuccessSupport", 
                            new GuildBattleDataReceiver.GuildSupportData 
                            {
                                CheerCount = (-1), ComboCount = ++comboCount
                            });
                    }
                    else
                    {
                        transform.parent.BroadcastMessage("SuccessSupport", 
                            new GuildBattleDataReceiver.GuildSupportData { 
                                CheerCount = (-1), ComboCount = comboCount = 1 });
                    }
                    break;

                // An attack start by a different user raises the combo and sends PrayerExpire -1
                // with the current prayer count; the same user again changes nothing.
                case Type_MsgId.GLog_AttackStart:
                    //update comboData
                    if (logData.Name != lastComboUserName)
                    {
                        lastComboUserName = logData.Name;
                        transform.parent.BroadcastMessage("SetBattleComboTextData", 
                            new GuildBattleInfo 
                            { 
                                ComboCount = ++comboCount, PrayerExpire = -1, PrayerCount = prayerCount
                            });
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Zeroes the prayer count only; the combo count and last combo user stay as they were.
    /// </summary>
    void PrayCountReset()
    {
        prayerCount = 0;
    }
    
    void RequestGuildBattleData()
    {
        // A league id of 0 means the guild is not in a battle, so the UI gets the not-open message
        // and no request is sent.
        if (data.leagueId == 0)
        {
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGilldBattleNonOpen.ToString(), SendMessageOptions.DontRequireReceiver);
            return;
        }

        PacketGuildBattleInfoList packet = new PacketGuildBattleInfoList();
        packet.Send.LeagueId = data.leagueId;
        NetworkManager.Instance.SendPacket(packet, RecvGuildBattleEnemyList);
    }

    void RecvGuildBattleEnemyList(PacketBase packet)
    {
        PacketGuildBattleInfoList recvPacket = (PacketGuildBattleInfoList)packet;

        if (recvPacket.Recv.Result == 0)
        {
            transform.root.BroadcastMessage("ClearGuildBattleData", SendMessageOptions.DontRequireReceiver);

            //compare Userdata.Guildid with list packet`s id;
            //recv list is ordered by team id

            int myShowOrder = 0;
            // Finds this guild in the list and takes its combo count, prayer count, last combo
            // user and GuildCp as the new local values.
            for (int i = 0; i < recvPacket.Recv.GuildBattleInfoList.Count; i++)
            {
                if ((int)UserManager.Instance.UserData.GuildId == recvPacket.Recv.GuildBattleInfoList[i].GuildId)
                {
                    myShowOrder = i;
                    transform.root.BroadcastMessage("SetBattleComboTextData", recvPacket.Recv.GuildBattleInfoList[i], SendMessageOptions.DontRequireReceiver);

                    comboCount = recvPacket.Recv.GuildBattleInfoList[i].ComboCount;
                    prayerCount = recvPacket.Recv.GuildBattleInfoList[i].PrayerCount;
                    lastComboUserName = recvPacket.Recv.GuildBattleInfoList[i].LastComboUserName;

                    UserManager.Instance.UserData.GuildCp = recvPacket.Recv.GuildBattleInfoList[i].Cp;
                    break;
                }
            }

           

            // Own guild first, then the others in received order, each with rank 1. If this guild
            // is not in the list, myShowOrder stays 0 and the first entry leads. The local named
            // data hides the field.
            List<GuildBattleData> dataList = new List<GuildBattleData>();
            GuildBattleData data = new GuildBattleData
            {
                cp = recvPacket.Recv.GuildBattleInfoList[myShowOrder].Cp,
                guildName = recvPacket.Recv.GuildBattleInfoList[myShowOrder].Name,
                rank = 1,
                guildUniqueId = recvPacket.Recv.GuildBattleInfoList[myShowOrder].GuildId.ToString(),
                league = (Type_GuildLeagueLevel)recvPacket.Recv.GuildBattleInfoList[myShowOrder].LeagueLevel
            };

            dataList.Add(data);

            for (int i = 0; i < recvPacket.Recv.GuildBattleInfoList.Count; i++)
            {
                if (i == myShowOrder)
                {
                    continue;
                }

                GuildBattleData data1 = new GuildBattleData
                {
                    cp = recvPacket.Recv.GuildBattleInfoList[i].Cp,
                    guildName = recvPacket.Recv.GuildBattleInfoList[i].Name,
                    guildUniqueId = recvPacket.Recv.GuildBattleInfoList[i].GuildId.ToString(),
                    rank = 1,
                    league = (Type_GuildLeagueLevel)recvPacket.Recv.GuildBattleInfoList[i].LeagueLevel
                };

                dataList.Add(data1);
            }

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildBattleData.ToString(), dataList,SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            transform.root.BroadcastMessage("ClearBattleData", SendMessageOptions.DontRequireReceiver);
        }
    }

    void RequestPray()
    {
        PacketGuildPray packet = new PacketGuildPray();
        NetworkManager.Instance.SendPacket(packet, recvPacketPray);
    }

    void recvPacketPray(PacketBase packet)
    {
        PacketGuildPray recvPacket = (PacketGuildPray)packet;

        if (recvPacket.Recv.Result == 0)
        {
            UserManager.Instance.UserData.Gp = recvPacket.Recv.UserGp;
            UserManager.Instance.UserData.GuildCp = recvPacket.Recv.GuildCp;

            transform.parent.BroadcastMessage("SuccessPray", 
                new GuildBattleDataReceiver.GuildPrayData()
                {
                    UserGp = recvPacket.Recv.UserGp,
                    UserCp = recvPacket.Recv.UserCp,
                    GuildCp = recvPacket.Recv.GuildCp,
                    PrayerCount = recvPacket.Recv.PrayerCount,
                    PrayerExpire = recvPacket.Recv.PrayerExpire,
                    ComboCount = recvPacket.Recv.ComboCount
                });
            
            // The server's counts replace the local ones so later log events continue from them;
            // guild data is then reloaded.
            comboCount = recvPacket.Recv.ComboCount;
            prayerCount = recvPacket.Recv.PrayerCount;

            transform.root.BroadcastMessage("PrayAnimOn");

            RequestGuildMainData();
        }
    }

    void RequestSupport()
    {
        PacketGuildSupport packet = new PacketGuildSupport();
        NetworkManager.Instance.SendPacket(packet, recvPacketSupport);
    }

    void recvPacketSupport(PacketBase packet)
    {
        PacketGuildSupport recvPacket = (PacketGuildSupport)packet;

        if (recvPacket.Recv.Result == 0)
        {
            UserManager.Instance.UserData.Gp = recvPacket.Recv.UserGp;
            UserManager.Instance.UserData.GuildCp = recvPacket.Recv.GuildCp;

            transform.parent.BroadcastMessage("SuccessSupport", 
                new GuildBattleDataReceiver.GuildSupportData()
                {
                    UserGp = recvPacket.Recv.UserGp,
                    UserCp = recvPacket.Recv.UserCp,
                    GuildCp = recvPacket.Recv.GuildCp,
                    CheerCount = recvPacket.Recv.CheerCount,
                    ComboCount = recvPacket.Recv.ComboCount
                });

            // Support replies update the combo count only; the prayer count is left as it was.
            comboCount = recvPacket.Recv.ComboCount;

            transform.root.BroadcastMessage("SupportAnimOn");

            RequestGuildMainData();
        }
    }
    
    void RequestGuildAttack(string targetGuildSerial)
    {
        // Builds the battle selection from new difficulty data, a party page from WorldmapScene
        // for a new StageData, and no R page. The enemy id is broadcast first; this object sits
        // under its root, so its own EnemyGuildIdIs stores that id.
        SelectData data = new SelectData();

        data.Ddata = new DifficultData();

        WorldmapScene _WorldmapScene = new WorldmapScene();
        data.Ppage = _WorldmapScene.GetPartyPage(new StageData());
        data.Rpage = null;

        transform.root.BroadcastMessage(MessageID.GuildUIMsg.EnemyGuildIdIs.ToString(), targetGuildSerial);
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.EnemyGuildAttack.ToString(), data);
    }

    void RequestSelectPartyDataRefresh(PartyPage data)
    {
        WorldmapScene _WorldmapScene = new WorldmapScene();
        _WorldmapScene.RefreshPartyPage(new StageData(), data);

        transform.root.BroadcastMessage(MessageID.GuildUIMsg.SelectPopupDataRefresh.ToString());
    }

    void SetStageDifficultyLevelIndex(Type_StageDifficultyLevelIndex index)
    {
        StageInfoManager.Instance.SelectedDifficultyLevelIndex = index;
    }

    void SetUserCardGroupIndex(int index)
    {
        StageInfoManager.Instance.SelectedUserCardGroupIndex = index;
    }

    void EnemyGuildIdIs(string targetGuildId)
    {
        StageInfoManager.Instance.StageGuild.SelectedTargetGuildId = Convert.ToInt32(targetGuildId);
    }

    void StartStage()
    {

        // A guild stage needs at least five cards; with four cards the popup shows and no scene
        // loads.
        if (5 > UserManager.Instance.GetCardList().Count)
        {
            PopupManager.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughPartyMember);
            return;
        }

        StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Guild;
        SceneManager.Instance.LoadScene("Loading");
    }

    void JoinedGuildDelegate()
    {
        // The message uses the user's own guild name, and OK reloads the Guild scene.
        string guildMemberJoinedMsg = UserManager.Instance.UserData.GuildName + " has joined the guild.";
        PopupManager.Instance.ShowMessage(guildMemberJoinedMsg, 
            PopupTitle.None, PopupType.OK, guildSceneReroad);
    }

    /// <summary>
    /// Payload of SetAuthority messages: the user's rank and the current master and manager ids.
    /// </summary>
    public class AuthorityData
    {
        public GuildAuthority.Type_UserGuildAuthority authRank;
        public int MasterId;
        public int ManagerId;
    }
}
