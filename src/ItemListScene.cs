/*
 * Supplies item list data and runs card awakening. RequestItemData builds one ItemData for each
 * owned upgrade stone and ultimate book that has local table data, then broadcasts the list.
 * RequestTargetListData lists the cards a chosen book can be used on, and RequestAwakeCard sends
 * the awakening request. NetRecvCardUltimate applies a successful result to local card and book
 * data, broadcasts success and writes a log line.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemListScene : MonoBehaviour {
	
	List<ItemUseTargetCard> itemUseTargetCardList;
		
	void RequestItemData()
	{
		List<ItemData> itemDataList = new List<ItemData>();

		// Keys are table indexes and values are owned counts; an index without table data is
		// skipped.
		foreach(var item in Singleton<UserManager>.Instance.UserData.UpgradeStoneIndexDic)
		{
			UpgradeStoneData data = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, item.Key);
			
			if(data != null)
			{
				ItemData itemData = new ItemData();
				itemData.itemUniqueId = data.Index.ToString();			
				itemData.itemIllustId = data.Index.ToString();
				itemData.itemName = data.Name;
				itemData.itemDocument = data.Introduce;
				itemData.itemAttribute = data.Attribute;
				// Upgrade stones are listed as not usable and keep their table attribute, while
				// books are usable and use Type_Attribute.Max in place of an attribute.
				itemData.usableItem = false;
				itemData.count = item.Value;
				
				itemDataList.Add(itemData);
			}
		}

		foreach(var item in Singleton<UserManager>.Instance.UserData.UltimateBookIndexDic)
		{
			UltimateBookData data = LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UltimateBook, item.Key);
			
			if(data != null)
			{
				ItemData itemData = new ItemData();
				itemData.itemUniqueId = data.Index.ToString();			
				itemData.itemIllustId = data.Index.ToString();
				itemData.itemName = data.Name;
				itemData.itemDocument = data.Introduce;
				itemData.itemAttribute = Type_Attribute.Max;
				itemData.usableItem = true;
				itemData.count = item.Value;
				
				itemDataList.Add(itemData);
			}
		}
		transform.root.BroadcastMessage(MessageID.ItemListSceneMsg.SetItemDataList.ToString(), itemDataList);
	}
	
	void RequestTargetListData(string itemId)
	{		
		// itemId must be numeric text, since Convert.ToInt32 throws on anything else. An unknown
		// book broadcasts nothing and leaves itemUseTargetCardList as it was.
		UltimateBookData tempItemData 
			= LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UltimateBook, System.Convert.ToInt32(itemId));
		
		if(tempItemData != null)
		{
			itemUseTargetCardList = new List<ItemUseTargetCard>();
			
			List<CardData> cardDatas = Singleton<UserManager>.Instance.GetCardList();
			for(int i = 0; i < cardDatas.Count; i++)
			{
				CardData data = cardDatas[i];
				
				// A card qualifies only if its class equals the book's target class and it is not
				// yet at maximum awakening.
				if(tempItemData.TargetCardClass == data.Class)//재료가 같은 등급일때만 나타낸다.
				{
					if(data.IsMaxUltimate() == false)
					{
						ItemUseTargetCard tempCard = new ItemUseTargetCard();
						
						tempCard.Name = data.Name;
						tempCard.uniqueId = data.Index.ToString();
						tempCard.IllustId = data.Index.ToString();
						tempCard.Attribute = data.Attribute;
						tempCard.Job = data.AttackType;
						
						tempCard.Level = data.Level;
						tempCard.MaxLevel = data.MaxLevel;
						tempCard.HP = data.Hp;
						tempCard.Attack = data.Attack;
						
						tempCard.Grade = data.Class;
						tempCard.Origin = data.Origin;
						tempCard.SummonCost = data.SummonMp;
						
						tempCard.BonusMP = data.BonusMp;
						// Range is truncated to hundredths, so 1.5 becomes 150.
						tempCard.AttackReach = (int)(data.AttackRange * 100.0f);
						
						
						tempCard.MonsterCardName_Equipped = null;
						PetData petData = Singleton<UserManager>.Instance.GetPetData(data.PetId);
						
						if(petData != null)
						{
							tempCard.MonsterCardName_Equipped = petData.Name;
							tempCard.MonsterCardSize_Equipped = petData.SizeType;
							tempCard.MonsterCardAttribute_Equipped = petData.Attribute;
							tempCard.MonsterCardGrade_Equipped = (int)petData.Class;
						}
						tempCard.RuneId_Equipped = data.RuneList;
						tempCard.MaxRuneSlot = data.MaxRuneSlot;
						
						// The awakening count is read from UltimateCount.
						tempCard.AwakenLevel = data.UltimateCount;
						
						itemUseTargetCardList.Add(tempCard);
					}
				}
			}
			
			transform.root.BroadcastMessage(MessageID.ItemListSceneMsg.SetTargetListData.ToString(), itemUseTargetCardList);
		}
		
	}
	

	void RequestAwakeCard(string cardId)
	{
		PacketCardUltimate packet = new PacketCardUltimate();
		
		packet.Send.CardIndex = System.Convert.ToInt32(cardId);
		
		Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvCardUltimate);
	}
	
	
	void NetRecvCardUltimate(PacketBase packet)
	{
		PacketCardUltimate packetRecv = (PacketCardUltimate)packet;
		// Result 0 is success; on any other result nothing local changes and no success message is
		// sent.
		if(packetRecv.Recv.Result == 0)
		{
			int cardId = packetRecv.Recv.CardIndex;
			
			//소모됐던 카드데이터들 갱신
			CardData cardData = Singleton<UserManager>.Instance.GetCardData(cardId);
			
			if(cardData != null)
			{
				// The card is updated locally, not reloaded. A card missing from user data is
				// skipped, but the book count is still updated.
				cardData.Ultimate();
			}
			
			// Both the book index and its remaining count come from the server reply.
			Singleton<UserManager>.Instance.SetUltimateBook (packetRecv.Recv.UltimateBookIndex, packetRecv.Recv.UltimateBookCount);
			transform.root.BroadcastMessage(MessageID.ItemListSceneMsg.SetAwakeSuccess.ToString());
			
			SendLogUltimate(packetRecv.Recv.UltimateBookIndex, cardId);
		}
	}
	
	private void SendLogUltimate(int ultimateBookIndex, int cardIndex){
		var ultimateBookData = LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UltimateBook, ultimateBookIndex);
		// Names come from the local tables; if either lookup fails, no log line is written.
		var cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, cardIndex);
		
		if(ultimateBookData != null && cardData != null){
			LogManager.Instance.AddLocalMsg(LogText.My_Used_Awaken, ultimateBookData.Name, cardData.Name);
		}
	}
}
