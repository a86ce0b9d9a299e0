/*
 * Sends the profile screen's server requests through NetworkManager and turns each successful
 * reply into a named message broadcast from transform.root, so components anywhere in that
 * hierarchy can update. Each request method builds one packet and registers its own NetRecv
 * callback, and each of these callbacks does nothing unless Result equals Succeed. The message
 * listing keeps state across replies to follow pages. RequsetMessageTargetUser must run before
 * RequsetMessage or RequsetSendMessage, because both read the target it stores. Block changes also
 * update UserManager's block set, which the message-info reply consults.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerProfileScene : MonoBehaviour 
{
	/// <summary>
	/// Uses the same packet as RequestPlayerInfo and RequestOtherUserInfo; the three differ only in
	/// callback. This reply fills the main profile through SetPlayerProfileInfo.
	/// </summary>
	private void RequestProfileInfo( int userId ) {
		PacketGetPersonalInfo packet = new PacketGetPersonalInfo();
		packet.Send.TargetUserId = userId;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGetPersonalInfo );
	}

	/// <summary>
	/// A missing PersonalInfo is treated like a failure: nothing is broadcast, so listeners keep
	/// what they had.
	/// </summary>
	void NetRecvGetPersonalInfo( PacketBase packet ) {
		PacketGetPersonalInfo recvPacket = packet as PacketGetPersonalInfo;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed && 
		    recvPacket.Recv.PersonalInfo != null )
		{
			PlayerProfileData data = new PlayerProfileData( recvPacket.Recv.PersonalInfo );
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetPlayerProfileInfo.ToString(), data );
		}
	}


	/// <summary>
	/// Message ids gathered across the pages of one listing. They are cleared when a new listing
	/// starts and broadcast whole when the last page arrives.
	/// </summary>
	List<ulong> _requestMessageList = new List<ulong>();
	int _requestMessageTargetId = 0;
	/// <summary>
	/// LastMsgId 0 asks for the first page. Later pages are requested from
	/// NetRecvGetUserMessageList, using the last id received as the cursor.
	/// </summary>
	void RequsetMessageList( int userId ) {
		_requestMessageTargetId = userId;

		_requestMessageList.Clear();
		
		PacketGetUserMessageList packet = new PacketGetUserMessageList();
		packet.Send.TargetUserId = _requestMessageTargetId;
		
		packet.Send.LastMsgId = 0;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGetUserMessageList );
	}
	
	/// <summary>
	/// Keeps paging while each reply is a full page. With CountPerPage 20 and 45 messages, pages of
	/// 20, 20 and 5 arrive and one SetMessageList broadcast carries 45 ids. With exactly 40
	/// messages, the third reply is empty and the first branch broadcasts the 40 already collected.
	/// </summary>
	void NetRecvGetUserMessageList( PacketBase packet ) {
		PacketGetUserMessageList recvPacket = packet as PacketGetUserMessageList;
		// A failed reply ends the listing with no broadcast; ids already collected stay until the
		// next RequsetMessageList clears them.
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// A null list and an empty list end the listing; they are shown as no messages only
			// when no earlier pages were collected.
			if( _requestMessageList.Count > 0 &&
			    ( recvPacket.Recv.UserMessageList == null || recvPacket.Recv.UserMessageList.Count == 0 ) ) {
				transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.SetMessageList.ToString(), _requestMessageList);
			}
			else if( recvPacket.Recv.UserMessageList == null ) {
				transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.SetNoMessage.ToString());
			}
			else if( recvPacket.Recv.UserMessageList.Count == 0 ) {
				transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.SetNoMessage.ToString());
			}
			else {
				_requestMessageList.AddRange( recvPacket.Recv.UserMessageList );
				
				// A full page means more may follow; a shorter page is taken as the last one.
				if( recvPacket.Recv.UserMessageList.Count == recvPacket.Recv.CountPerPage ) {
					PacketGetUserMessageList sendPacket = new PacketGetUserMessageList();
					sendPacket.Send.TargetUserId = _requestMessageTargetId;
					
					// The last id of this page becomes the cursor for the next request, which
					// reuses the target stored when the listing began.
					sendPacket.Send.LastMsgId = recvPacket.Recv.UserMessageList[recvPacket.Recv.UserMessageList.Count-1];
					Singleton<NetworkManager>.Instance.SendPacket( sendPacket, NetRecvGetUserMessageList );
				}
				else {
					transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.SetMessageList.ToString(), _requestMessageList);
				}
			}
		}
	}

	/// <summary>
	/// Target for single-message fetches and sends. It is separate from _requestMessageTargetId and
	/// stays 0 until RequsetMessageTargetUser sets it.
	/// </summary>
	int _requsetMessageTargetUserId = 0;
	void RequsetMessageTargetUser( int targetUser ) {
		_requsetMessageTargetUserId = targetUser;
	}

	void RequsetMessage( ulong msgId ) {
		PacketGetUserMessageInfo packet = new PacketGetUserMessageInfo();
		packet.Send.TargetUserId = _requsetMessageTargetUserId;
		packet.Send.MsgId = msgId;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGetUserMessageInfo );
	}

	void NetRecvGetUserMessageInfo( PacketBase packet ) {
		PacketGetUserMessageInfo recvPacket = packet as PacketGetUserMessageInfo;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			PlayerProfileChatData data = new PlayerProfileChatData( recvPacket.Recv.UserMessageInfo );
			// The id is copied from the Send part of the same packet, so the broadcast data
			// carries the id that was asked for.
			data.MessageId = recvPacket.Send.MsgId;
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetMessageInfo.ToString(), data );
			
			// if it is blocked user, need to remove message.....
			if( Singleton<UserManager>.Instance.IsBlockUser(data.UserId) ) {
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.RemoveMessage.ToString(), data.UserId );
			}
		}
	}

	void RequsetSendMessage( string text ) {
		PacketSendUserMessage packet = new PacketSendUserMessage();
		packet.Send.TargetUserId = _requsetMessageTargetUserId;
		
		packet.Send.Message = text;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvSendUserMessage );
	}

	void NetRecvSendUserMessage( PacketBase packet ) {
		PacketSendUserMessage recvPacket = packet as PacketSendUserMessage;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// The sent message is built locally from the current user's data rather than from the
			// reply, with MessageId 0 and the local current timestamp.
			PlayerProfileChatData data = new PlayerProfileChatData();
			data.MessageId = 0;
			data.UserId = Singleton<UserManager>.Instance.UserId;
			data.LeaderCard = Singleton<UserManager>.Instance.UserData.LeaderCard.ToString();
			data.Name = Singleton<UserManager>.Instance.UserData.Name;
			// The text is passed through ChangeProhibitedWords before it is broadcast.
			data.Text = Util.Chat.ChangeProhibitedWords( recvPacket.Send.Message );
			data.Timestamp = Util.Timestamp.NowTimestamp;
			
			// AddMessage with id 0 is broadcast before SetMessageInfo, whose data also carries
			// MessageId 0.
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.AddMessage.ToString(), data.MessageId );
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetMessageInfo.ToString(), data );
		}
	}


	void RequsetFriendList() {
		PacketGetFavoriteUserList packet = new PacketGetFavoriteUserList();
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGetFavoriteUserList );
	}

	void NetRecvGetFavoriteUserList( PacketBase packet ) {
		PacketGetFavoriteUserList recvPacket = (packet as PacketGetFavoriteUserList);
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// A null list sends nothing, so listeners get no SetFriendList call.
			if( recvPacket.Recv.FavoriteUserList != null ) {
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetFriendList.ToString(), recvPacket.Recv.FavoriteUserList );
			}
		}
	}

	void RequsetBlockList() {
		PacketGetBlockUserList packet = new PacketGetBlockUserList();
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGetBlockUserList );
	}
	
	void NetRecvGetBlockUserList( PacketBase packet ) {
		PacketGetBlockUserList recvPacket = (packet as PacketGetBlockUserList);
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// A null list sends nothing, so listeners get no SetBlockList call.
			if( recvPacket.Recv.BlockUserList != null ) {
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetBlockList.ToString(), recvPacket.Recv.BlockUserList );
			}
		}
	}



	/// <summary>
	/// The reply goes to SetPlayerListItemInfo, which list items filter by the profile's UserId.
	/// </summary>
	void RequestPlayerInfo( int userId ) {
		PacketGetPersonalInfo packet = new PacketGetPersonalInfo();
		packet.Send.TargetUserId = userId;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGetPlayerInfo );
	}
	
	void NetRecvGetPlayerInfo( PacketBase packet ) {
		PacketGetPersonalInfo recvPacket = packet as PacketGetPersonalInfo;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed && 
		    recvPacket.Recv.PersonalInfo != null )
		{
			PlayerProfileData data = new PlayerProfileData( recvPacket.Recv.PersonalInfo );
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetPlayerListItemInfo.ToString(), data );
		}
	}


	void RequestUserSearch( string name ) {
		PacketUserSearch packet = new PacketUserSearch();
		packet.Send.TargetName = name;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvUserSearch );
	}
	
	/// <summary>
	/// UserId starts at 0, and PersonalInfo is assigned only when the reply has one. The search
	/// panel shows "Player not found." while UserId is 0, so a reply without PersonalInfo reaches
	/// it as a miss.
	/// </summary>
	void NetRecvUserSearch( PacketBase packet ) {
		PacketUserSearch recvPacket = packet as PacketUserSearch;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			PlayerProfileData data = new PlayerProfileData();
			data.UserId = 0;
			if( recvPacket.Recv.PersonalInfo != null ) {
				data.PersonalInfo = recvPacket.Recv.PersonalInfo;
			}
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetUserSearchResult.ToString(), data);
		}
	}



	void RequestEditComment( string commnet ) {
		PacketSetUserComment packet = new PacketSetUserComment();
		packet.Send.Comment = commnet;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvSetUserComment );
	}
	
	void NetRecvSetUserComment( PacketBase packet ) {
		PacketSetUserComment recvPacket = packet as PacketSetUserComment;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// Broadcasts the comment from the request's Send part, meaning the text that was
			// submitted; the reply is only checked for its result.
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetEditComment.ToString(), recvPacket.Send.Comment);
		}
	}


	void RequestAddFriend( int targetId ) {
		PacketSetFavoriteUser packet = new PacketSetFavoriteUser();
		packet.Send.TargetUserId = targetId;
		packet.Send.Add = true;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvSetFavoriteUser );
	}
	
	void RequestRemoveFriend( int targetId ) {
		PacketSetFavoriteUser packet = new PacketSetFavoriteUser();
		packet.Send.TargetUserId = targetId;
		packet.Send.Add = false;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvSetFavoriteUser );
	}
	
	void NetRecvSetFavoriteUser( PacketBase packet ) {
		PacketSetFavoriteUser recvPacket = packet as PacketSetFavoriteUser;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// A successful add broadcasts the server's new FavoriteUserCount, while a removal
			// broadcasts the removed user's id taken from the request.
			if( recvPacket.Send.Add ) {
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.ResultAddFriend.ToString(), recvPacket.Recv.FavoriteUserCount );
			}
			else {
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.ResultRemoveFriend.ToString(), recvPacket.Send.TargetUserId );
			}
		}
	}


	void RequestAddBlock( int targetId ) {
		PacketSetBlockUser packet = new PacketSetBlockUser();
		packet.Send.TargetUserId = targetId;
		packet.Send.Add = true;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvSetBlockUser );
	}
	
	void RequestRemoveBlock( int targetId ) {
		PacketSetBlockUser packet = new PacketSetBlockUser();
		packet.Send.TargetUserId = targetId;
		packet.Send.Add = false;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvSetBlockUser );
	}
	
	void NetRecvSetBlockUser( PacketBase packet ) {
		PacketSetBlockUser recvPacket = packet as PacketSetBlockUser;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed ) {
			// UserManager's local block set is updated before the broadcast, so later message-info
			// replies see the change through IsBlockUser.
			if( recvPacket.Send.Add ) {
				Singleton<UserManager>.Instance.AddBlockUser( recvPacket.Send.TargetUserId );
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.ResultAddBlock.ToString(), recvPacket.Recv.BlockUserCount );
			}
			else {
				Singleton<UserManager>.Instance.RemoveBlockUser( recvPacket.Send.TargetUserId );
				transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.ResultRemoveBlock.ToString(), recvPacket.Send.TargetUserId );
			}
		}
	}

	void RequestGuildDetailInfo(int guildId)
	{
		PacketGuildInfo packet = new PacketGuildInfo();
		// guildId is cast to uint, so a negative id such as -1 becomes 4294967295.
		packet.Send.GuildId = (uint)guildId;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvGuildInfo );
	}	

	void NetRecvGuildInfo( PacketBase packet )
	{
		PacketGuildInfo recvPacket = packet as PacketGuildInfo;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed )
		{
			// Copies GuildInfo into the search-result shape, where names differ: for example,
			// AltarLevel goes to alterLv, ClinicLevel to hospitalLv, CanteenLevel to restaurantLv
			// and Score to leagueRate. Policy and LeagueLevel are cast to enums.
			GuildSearchResultData data = new GuildSearchResultData();
			data.guildName = recvPacket.Recv.GuildInfo.Name;
			data.policy = (Type_GuildPolicy)recvPacket.Recv.GuildInfo.Policy;
			data.guildMastersName = recvPacket.Recv.GuildInfo.MasterName;

			data.memberCount = recvPacket.Recv.GuildInfo.MemberCount;
			data.league = (Type_GuildLeagueLevel)recvPacket.Recv.GuildInfo.LeagueLevel;
			data.leagueRate = recvPacket.Recv.GuildInfo.Score;

			data.alterLv = recvPacket.Recv.GuildInfo.AltarLevel;
			data.hospitalLv = recvPacket.Recv.GuildInfo.ClinicLevel;
			data.gymLv = recvPacket.Recv.GuildInfo.GymLevel;
			data.restaurantLv = recvPacket.Recv.GuildInfo.CanteenLevel;

			data.guildMessage = recvPacket.Recv.GuildInfo.Comment;
			data.guildUniqueId = recvPacket.Recv.GuildInfo.GuildId;

			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetGuildDetailInfo.ToString(), data );
		}
	}

	void RequestOtherUserInfo(int userId)
	{
		PacketGetPersonalInfo packet = new PacketGetPersonalInfo();
		packet.Send.TargetUserId = userId;
		Singleton<NetworkManager>.Instance.SendPacket( packet, NetRecvOtherUserInfo );
	}
	
	void NetRecvOtherUserInfo( PacketBase packet )
	{
		PacketGetPersonalInfo recvPacket = packet as PacketGetPersonalInfo;
		if( recvPacket.Recv.Result == (int)ResultID.Succeed && recvPacket.Recv.PersonalInfo != null )
		{
			// UserId is set to 0 before PersonalInfo is assigned, the same way NetRecvUserSearch
			// builds its data.
			PlayerProfileData data = new PlayerProfileData ();
			data.UserId = 0;
			data.PersonalInfo = recvPacket.Recv.PersonalInfo;

			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetOtherUserInfo.ToString(), data );
		}
	}

	void SignUpGuild(uint targetGuildId)
	{
		PacketGuildJoinRequest packet = new PacketGuildJoinRequest ();
		packet.Send.GuildId = targetGuildId;
		// The join request carries two pet ids chosen by GetHighestGradeMonsters, with 0 filling
		// any place left when fewer than two pets exist.
		packet.Send.MonsterIdList = GetHighestGradeMonsters (2);
		Singleton<NetworkManager>.Instance.SendPacket( packet, RecvGuildSignup );
	}

	private void RecvGuildSignup( PacketBase packet )
	{
		PacketGuildJoinRequest recv = (PacketGuildJoinRequest)packet;
		// Only a successful result shows the Guild_Join popup; any other result shows nothing.
		if (recv.Recv.Result == (int)ResultID.Succeed) {
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_Join, null);
		}
	}

	//monster set for the join request
	private List<ulong> GetHighestGradeMonsters(int monsterCount)
	{
		// Pets are copied into a new list so the sort below does not reorder the list that
		// GetPetList returned.
		List<PetData> Monsters = Singleton<UserManager>.Instance.GetPetList ();
		List<PetData> newMonsters = new List<PetData>();

		for (int i = 0; i < Monsters.Count; i++)
			newMonsters.Add (Monsters [i]);

		// Sorts by Size in descending order by negating CompareTo; pets with sizes 3, 7 and 5 end
		// up in the order 7, 5, 3.
		newMonsters.Sort ((monster1, monster2) => { return -1 * monster1.Size.CompareTo (monster2.Size); });


		List<ulong> sendMonsterList = new List<ulong> ();

		// With at least monsterCount pets, the first monsterCount ids of the sorted list are
		// taken. Otherwise one pet gives its id then 0, and no pets give 0, 0. These two branches
		// add exactly two entries, which matches the call with 2 in SignUpGuild.
		for (int i = 0; i < monsterCount; i++) {
			if(newMonsters.Count >= monsterCount)
				sendMonsterList.Add (newMonsters [i].Id);
			else
			{
				if(newMonsters.Count == 1)
				{
					sendMonsterList.Add(newMonsters[i].Id);
					sendMonsterList.Add(0);
					break;
				}
				else if(newMonsters.Count == 0)
				{ 
					sendMonsterList.Add(0);
					sendMonsterList.Add(0);
					break;
				}
			}
		}

		return sendMonsterList;
	}
}
