/// <summary>
/// Holds one player's profile. Its fields are copied one by one from a PersonalInfo packet through
/// a write-only property. LastLoginString turns the last-login timestamp into a rough "ago" text,
/// using the largest unit whose span is more than 1.
/// </summary>
public class PlayerProfileData
{
	public PlayerProfileData()
	{
	}
	
	public PlayerProfileData(PacketGetPersonalInfo.PersonalInfo info) 
	{
		PersonalInfo = info;
	}
	
	public PacketGetPersonalInfo.PersonalInfo PersonalInfo {
		set {
			UserId = value.UserId;
			Name = value.Name;
			Level = value.Level;
			ChatId = value.ChatId;
			GuildName = value.GuildName;
			GuildId = value.GuildId;
			LeaderCard = value.LeaderCard;
			Comment = value.Comment;
			LastLogin = value.LastLogin;
		}
	}
	
	public int UserId { get; set; }
	public string Name { get; set; }
	public int Level { get; set; }
	public int ChatId { get; set; }
	public int GuildId { get; set; }
	public string GuildName { get; set; }
	public int LeaderCard { get; set; }
	public string Comment { get; set; }
	public int LastLogin { get; set; }
	
	public string LastLoginString
	{
		get
		{
			string returnStringData = string.Empty;
			
			//시간 표시
			int DateSpan = Util.Timestamp.ToTimeSpanDays(LastLogin);
			int HourSpan = Util.Timestamp.ToTimeSpanHours(LastLogin);
			int MinuteSpan = Util.Timestamp.ToTimeSpanMinutes(LastLogin);
			int SecSpan = Util.Timestamp.ToTimeSpanSeconds(LastLogin);

			// Each test is strictly greater than 1, so a span of exactly 1 goes to the next finer
			// unit. For example, 0 days and 5 hours gives "5 hours ago"; if no unit passes,
			// seconds are used.
			if(DateSpan > 1) {
				returnStringData = DateSpan + " days ago";
			} else if(HourSpan > 1) {
				returnStringData = HourSpan + " hours ago";
			} else if(MinuteSpan > 1) {
				returnStringData = MinuteSpan + " minutes ago";
			} else {
				returnStringData = SecSpan + " seconds ago";
			}
			
			return returnStringData;
		}
	}
}
