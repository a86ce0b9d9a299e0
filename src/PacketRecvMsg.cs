/*
 * Describes an incoming server message whose payload arrives untyped. RecvData holds MsgId,
 * Created, LogId and a raw Data object, and a caller picks one of the nested Data_ classes and
 * calls GetData<T> to turn Data into it. The nested classes fall into three groups: chat and
 * support payloads, guild log entries, and other message payloads. The SendData body adds nothing
 * to SendDataBase.
 */
using JsonFx.Json;

public class PacketRecvMsg : PacketBase
{
    public PacketRecvMsg()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.RecvMsg;
    }

    #region SendData / RecvData

    public SendData Send
    {
        get { return sendData as SendData; }
    }

    public RecvData Recv
    {
        get { return recvData as RecvData; }
    }

    public class SendData : SendDataBase
    {
    }

    public class RecvData : RecvDataBase
    {
        public int MsgId;
        public int Created;

        /// <summary>
        /// Holds the payload as whatever object the JSON reader produced for it, so its shape
        /// depends on the message. Its fields become typed only after GetData&lt;T&gt; converts it.
        /// </summary>
        public object Data;
        public ulong LogId;

        /// <summary>
        /// Converts Data by a round trip through JsonFx: it writes the object back to a JSON
        /// string, then reads that string as T, so the caller must choose a T that matches the
        /// message. Every call serializes and parses again, so keep the result if it is needed more
        /// than once.
        /// </summary>
        public T GetData<T>()
        {
            string resultString = JsonWriter.Serialize(Data);
            return JsonReader.Deserialize<T>(resultString);
        }

        #region Data 구조체

        /// <summary>
        /// Data_Chat and Data_GChat declare the same four fields with the same types and differ
        /// only in their class names.
        /// </summary>
        public class Data_Chat
        {
            public int UserId;
            public string UserName;
            public uint LeaderCard;
            public string Msg;
        }

        public class Data_GChat
        {
            public int UserId;
            public string UserName;
            public uint LeaderCard;
            public string Msg;
        }

        /// <summary>
        /// The support request payloads use uint for UserId, while the chat payloads use int.
        /// </summary>
        public class Data_Support_Request
        {
            public uint UserId;
            public string UserName;
            public uint LeaderCard;
            public uint StageIndex;
        }

        public class Data_GSupport_Request
        {
            public uint UserId;
            public string UserName;
            public uint LeaderCard;
            public uint StageIndex;
        }

        /// <summary>
        /// The support response has no UserId, but it adds LeaderLevel next to the leader card.
        /// </summary>
        public class Data_Support_Response
        {
            public string UserName;
            public uint LeaderCard;
            public int LeaderLevel;
            public uint StageIndex;
        }
        #endregion

        #region LogId 구조체
        /// <summary>
        /// FacilityUpgrade is the only guild log payload with its own LogId field, kept apart from
        /// RecvData.LogId.
        /// </summary>
        public class Data_GLog_FacilityUpgrade
        {
            public string UserName;
            public int Facility;
            public int DonationStuff;
            public int OldStuff;
            public int NewStuff;
            public ulong LogId;
        }

        public class Data_GLog_MemberJoin
        {
            public string UserName;
        }

        public class Data_GLog_MemberLeave
        {
            public string UserName;
        }

        public class Data_GLog_ManagerChange
        {
            public string UserName;
        }

        public class Data_GLog_MasterChange
        {
            public string UserName;
        }

        /// <summary>
        /// LeagueResult flattens four guild entries into numbered fields, each with a name, a rank
        /// and a Cp value, in place of a list.
        /// </summary>
        public class Data_GLog_LeagueResult
        {
            public string Guild1Name;
            public int Guild1Rank;
            public int Guild1Cp;
            public string Guild2Name;
            public int Guild2Rank;
            public int Guild2Cp;
            public string Guild3Name;
            public int Guild3Rank;
            public int Guild3Cp;
            public string Guild4Name;
            public int Guild4Rank;
            public int Guild4Cp;
        }

        public class Data_GLog_AttackStart
        {
            public string UserName;
            public string EnemyGuildName;
        }

        public class Data_GLog_AttackSuccess
        {
            public string UserName;
            public string EnemyGuildName;
            public int EarnedCp;
        }

        public class Data_GLog_Defence
        {
            public string EnemyGuildName;
        }

        public class Data_GLog_Cheer
        {
            public string UserName;
            public int EarnedCp;
        }

        public class Data_GLog_Prayer
        {
            public string UserName;
            public int EarnedCp;
        }
        #endregion

        #region MsgId 구조체
        /// <summary>
        /// Data_ChargeMonthlyCard declares the same three fields as
        /// PacketReceiveMonthlyCard.RecvData.
        /// </summary>
        public class Data_Guild_Joined
        {
            public uint GuildId;
        }

        public class Data_Charge
        {
            public int UserDiamond;
        }

        public class Data_ChargeMonthlyCard
        {
            public int UserDiamond;
            public string LastMc;
            public string ExpireMc;
        }

        public class Data_Notice
        {
            public string Content;
        }
        #endregion
    }

    #endregion
}
