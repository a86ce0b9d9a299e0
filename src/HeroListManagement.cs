/*
 * Builds the hero list data for the card management screen and handles leader changes.
 * RequestHeroListData turns each owned card into a PartyMember_ForPartyManager through
 * SetCardData, flags the leader and any card found in a party, keeps the result in
 * candidateMembers and broadcasts it. RequestSetLeader sends the new leader to the server. On
 * success, NetRecvSetLeaderCard moves the leader flag inside candidateMembers, so it depends on
 * RequestHeroListData having run first, and then updates the chat and guild chat records.
 * RequestChangedCardData rebuilds a single entry for one card.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroListManagement : MonoBehaviour {
	
	CandidateMembers candidateMembers;
	
	void Start () {
		Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_3);
	}
	
	/// <summary>
	/// Private with no caller here, so it runs when a message with this name is sent to this
	/// object.
	/// </summary>
	void RequestHeroListData()
	{
		Debug.Log("RequestHeroListData");
		
		candidateMembers = new CandidateMembers();
		candidateMembers.CardData = new List<PartyMember_ForPartyManager>();
		
		for(int i = 0; i < Singleton<UserManager>.Instance.GetCardList().Count; i++)
		{
			CardData tempCardData = Singleton<UserManager>.Instance.GetCardList()[i];
			
			PartyMember_ForPartyManager member;
			SetCardData(tempCardData, out member,false);
			
			// uniqueId is the card Index as text, so converting it back gives the number stored as
			// the leader card.
			if(Singleton<UserManager>.Instance.UserData.LeaderCard.Equals(System.Convert.ToInt32(member.uniqueId)))
			{
				member._isLeader = true;
			}

			// Checks every slot of every party; a card found in any of them is marked as joined,
			// and finding it again only sets the same flag.
			for(int partyIndex = 0; partyIndex < Singleton<UserManager>.Instance.UserData.PartyList.Count; partyIndex++)
			{
				for(int memberIndex = 0; memberIndex < Singleton<UserManager>.Instance.UserData.PartyList[partyIndex].Count; memberIndex++)
				{
					if(Singleton<UserManager>.Instance.UserData.PartyList[partyIndex][memberIndex].Equals(System.Convert.ToInt32(member.uniqueId)))
					{
						member._isJoinedParty = true;
					}
				}
			}

			
			candidateMembers.CardData.Add(member);
		}
		
		// Sent from the root, so every component in the hierarchy with a SetHeroListData method
		// receives the full list.
		transform.root.BroadcastMessage(MessageID.HeroManagement.SetHeroListData.ToString(),candidateMembers);
	}
	
	void SetCardData(CardData cardData, out PartyMember_ForPartyManager member, bool isJoinedParty)
	{
		
		// A missing card gives a null member instead of an entry.
		if(cardData == null)
		{
			member = null;
			return;
		}
		
		member = new PartyMember_ForPartyManager();
		// Both flags start from the isJoinedParty argument; RequestHeroListData passes false and
		// then sets them from user data.
		member._isLeader = isJoinedParty;
		
		member._isLock = cardData.Lock;
		
		member._isJoinedParty = isJoinedParty;
	
		member.Name = cardData.Name;
		member.uniqueId = cardData.Index.ToString();
		// IllustId is also the card Index; NetRecvSetLeaderCard relies on this when it finds the
		// new leader by IllustId.
		member.IllustId =  cardData.Index.ToString();
		
		member.Attribute = cardData.Attribute;
		member.Job = cardData.AttackType;
		
		member.Level = cardData.Level;
		member.MaxLevel = cardData.MaxLevel;
		member.HP = cardData.Hp;
		member.Attack = cardData.Attack;
		
		member.Grade = cardData.Class;
		member.Origin = cardData.Origin;
		member.SummonCost = cardData.SummonMp;
		
		member.BonusMP = cardData.BonusMp;
		// Range is stored as an integer in hundredths, truncated: 1.5 becomes 150 and 2.345
		// becomes 234.
		member.AttackReach = (int)(cardData.AttackRange * 100.0f);
		
		member.EvolutionIndex = cardData.EvolutionIndex;
		
		// Cleared first so a card without a pet shows no pet name; the other pet fields are
		// written only when a pet is found.
		member.MonsterCardName_Equipped = null;
		PetData	petData = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);
		
		if(petData != null)
		{
			member.MonsterCardName_Equipped = petData.Name;
			member.MonsterCardSize_Equipped = petData.SizeType;
			member.MonsterCardAttribute_Equipped = petData.Attribute;
			member.MonsterCardGrade_Equipped = (int)petData.Class;
		}
		
		member.RuneId_Equipped = cardData.RuneList;
		member.MaxRuneSlot = cardData.MaxRuneSlot;
	}
	
	void RequestChangedCardData(changedCardDetailView changedData)
	{
		// Builds a fresh entry from the current user card data. The leader flag comes from the
		// message, and the joined-party flag is not set here.
		PartyMember_ForPartyManager member = new PartyMember_ForPartyManager();
		
		CardData data = Singleton<UserManager>.Instance.GetCardData(changedData.index);	
			
		if(member != null)
		{
			member._isLock = data.Lock;
			member._isLeader = changedData.isLeader;
			member.Name = data.Name;
			member.uniqueId = data.Index.ToString();
			member.IllustId =  data.Index.ToString();
			
			member.Attribute = data.Attribute;
			member.Job = data.AttackType;
			
			member.Level = data.Level;
			member.MaxLevel = data.MaxLevel;
			member.HP = data.Hp;
			member.Attack = data.Attack;
			
			member.Grade = data.Class;
			member.Origin = data.Origin;
			member.SummonCost = data.SummonMp;
			
			member.BonusMP = data.BonusMp;
			member.AttackReach = (int)(data.AttackRange * 100.0f);
			
			member.EvolutionIndex = data.EvolutionIndex;
			
			member.MonsterCardName_Equipped = null;
			PetData	petData = Singleton<UserManager>.Instance.GetPetData(data.PetId);
			
			if(petData != null)
			{
				member.MonsterCardName_Equipped = petData.Name;
				member.MonsterCardSize_Equipped = petData.SizeType;
				member.MonsterCardAttribute_Equipped = petData.Attribute;
				member.MonsterCardGrade_Equipped = (int)petData.Class;
			}
			
			member.RuneId_Equipped = data.RuneList;
			member.MaxRuneSlot = data.MaxRuneSlot;
			
			
			// Only this one entry is broadcast; candidateMembers is not updated.
			transform.root.BroadcastMessage(MessageID.HeroManagement.SetChangedCardData.ToString(), member);
		}
	}
	
	
	void RequestSetLeader(string cardId)
	{
		PacketSetLeaderCard packet = new PacketSetLeaderCard();
		
		// cardId is the card Index as text; a non-numeric string makes Convert.ToInt32 throw
		// before anything is sent.
		packet.Send.CardIndex =  System.Convert.ToInt32( cardId );
		Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvSetLeaderCard);
	}
	
	void NetRecvSetLeaderCard(PacketBase packet)
	{
		PacketSetLeaderCard packetRecv = (PacketSetLeaderCard)packet;
		// Result 0 is the success case; any other result leaves local data and flags unchanged.
		if(packetRecv.Recv.Result == 0)
		{
			// 기존 리더카드 세팅 해제
			for (int i = 0; i < candidateMembers.CardData.Count; ++i)
			{
				// Only the first flagged entry is cleared, which is enough while at most one card
				// carries the flag.
				if (candidateMembers.CardData[i]._isLeader)
				{
					candidateMembers.CardData[i]._isLeader = false;
					break;
				}
			}
			
			// The stored leader is the index sent in the request, not a value from the reply.
			Singleton<UserManager>.Instance.UserData.LeaderCard = packetRecv.Send.CardIndex;
			
			for(int i = 0; i < candidateMembers.CardData.Count; i++)
			{
				if(System.Convert.ToInt32(candidateMembers.CardData[i].IllustId) == packetRecv.Send.CardIndex)
				{
					candidateMembers.CardData[i]._isLeader = true;
					break;
				}
			}
			
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetLeaderConfirm.ToString());
		
			//채팅정보에 유저의 리더 카드 정보를 세팅한다
			PacketSetChatUserLeaderCard leaderCardPacket = new PacketSetChatUserLeaderCard();
			// Sent without a reply handler, so its result is not checked.
			leaderCardPacket.Send.ChatId = LogManager.Instance.UserChatId;
			leaderCardPacket.Send.LeaderCard = System.Convert.ToInt32(packetRecv.Send.CardIndex);
			Singleton<NetworkManager>.Instance.SendPacket(leaderCardPacket);
			
			//길드가 존재하면 길드챗 정보에도 리더 카드를 세팅한다
			if(0 < Singleton<UserManager>.Instance.UserData.GuildId)
			{
				PakcetSetGuildChatUserLeaderCard guildLeaderCardPacket = new PakcetSetGuildChatUserLeaderCard();
				guildLeaderCardPacket.Send.GuildId = Singleton<UserManager>.Instance.UserData.GuildId;
				guildLeaderCardPacket.Send.LeaderCard = System.Convert.ToInt32(packetRecv.Send.CardIndex);
				Singleton<NetworkManager>.Instance.SendPacket(guildLeaderCardPacket);
			}
		}
	}
}

/// <summary>
/// Message payload for RequestChangedCardData: the card Index to rebuild and whether it should be
/// shown as leader.
/// </summary>
public class changedCardDetailView
{
	public int index;
	public bool isLeader;
}
