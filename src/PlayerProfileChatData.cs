/// <summary>
/// 플레이어 프로필 : 메시지 1건
/// </summary>
public class PlayerProfileChatData
{
    /// <summary>
    /// UIType
    /// </summary>
    public enum UIType
    {
        /// <summary>
        /// 나의 메시지(기본)
        /// </summary>
        My,

        /// <summary>
        /// 상대방의 메시지
        /// </summary>
        Other,
    }

    /// <summary>
    /// 메시지 아이디
    /// </summary>
    public ulong MessageId { get; set; }

    /// <summary>
    /// BoxType
    /// </summary>
    public UIType BoxType { get; set; }
    
    public int UserId { get; set; }
    
    public string LeaderCard { get; set; }
    
    public string Name { get; set; }

    /// <summary>
    /// 메시지 텍스트
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// 메시지 일자
    /// </summary>
    public string Date { get; set; }

    /// <summary>
    /// 메시지 Timestamp
    /// </summary>
    public int Timestamp
    {
        get
        {
            return _timestamp;
        }
        set
        {
            // Setting the timestamp also rewrites Date, so a Date set earlier is overwritten.
            Date = Util.Timestamp.ToString(value);
            _timestamp = value;
        }
    }
    private int _timestamp;
	
    public PlayerProfileChatData()
    {
    }
    
    public PlayerProfileChatData(PacketGetUserMessageInfo.UserMessageInfo msgData)
    {
        MessageData = msgData;
    }
    
    /// <summary>
    /// 쪽지 
    /// </summary>
    public PacketGetUserMessageInfo.UserMessageInfo MessageData
    {
        set
        {
            Timestamp = value.Created;
            
            // Ownership is judged by name match with the local user, so another user with the same
            // name would show as mine.
            if (value.Name == Singleton<UserManager>.Instance.UserData.Name) {
                BoxType = UIType.My;
            } else {
                BoxType = UIType.Other;
            }
            
            // The incoming user id is narrowed to int.
            UserId = (int)value.UserId;
            LeaderCard = value.LeaderCard.ToString();
            Name = value.Name;
            // Text is stored after prohibited-word filtering, never raw.
            Text = Util.Chat.ChangeProhibitedWords(value.Message);
        }
    }
}
