using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One party page. It maps each hero id to its slot and moves thumbnails between slots.
/// </summary>
public class HeroListParty : MonoBehaviour {
	
	public HeroListPartySlot[] PartySlotList;
	
	int _readySlot;
	HeroListCardThumbnail _readyHeroListCardThumbnail;

	/// <summary>
	/// Key is the hero's IllustId as an int; value is the slot index.
	/// </summary>
	Dictionary<int,int> Party = new Dictionary<int, int>();
	
	public void Start()
	{
		// Slot indices follow the array order set in the inspector.
		for(int i=0;i<PartySlotList.Length;i++)
		{
			PartySlotList[i].SlotIndex = i;
		}
	}
	
	public void ReadyCard(int slot, HeroListCardThumbnail heroListCardThumbnail)
	{
		_readySlot = slot;
		_readyHeroListCardThumbnail = heroListCardThumbnail;
		
		PartySlotList[slot].SetThumnail(heroListCardThumbnail);
		
	}
	
	public HeroListPartyDataReceiver partyDaraReceiver;
	
	/// <summary>
	/// Reports the change to the server side through the data receiver before updating the slot's
	/// display.
	/// </summary>
	public void ChangeCard(int slot, HeroListCardThumbnail heroListCardThumbnail)
	{
		_readySlot = slot;
		_readyHeroListCardThumbnail = heroListCardThumbnail;
		
		string[] temp = {heroListCardThumbnail.SerialValue,slot.ToString()};
		partyDaraReceiver.changeParty(temp);

		PartySlotList[slot].SetThumnail(heroListCardThumbnail);
	}
	
	 
	
	void StopThumbnailDrag()
	{
		SetParty();
		
	}
	
	void SetParty()
	{
		// Nothing was staged, so a drag end with no pending card does nothing.
		if(null == _readyHeroListCardThumbnail)
			return;
		
		int tempChangeSlot = _readySlot;
		int tempReadyHeroId = System.Convert.ToInt32(_readyHeroListCardThumbnail.IllustIdValue);
		int tempExistSlot = 0;
		
		//해당 영웅이 다른슬롯에 있는지 가져온다
		bool tempExist = Party.TryGetValue(tempReadyHeroId, out tempExistSlot);
		if(!tempExist)
		{
			//다른 슬롯에 읍사면 Party DB에 추가한다
			Party.Add(tempReadyHeroId,tempChangeSlot);
		}
		//기존에 존재하면
		else
		{
			//그 슬롯을 가린다
			PartySlotList[tempExistSlot].HideThumnail();
		}
		

		// Swap case: the target slot already shows another hero, so that hero moves to the dropped
		// hero's old slot. This only applies when the dropped hero already had a slot.
		if(PartySlotList[tempChangeSlot].IsActiveThumnail() && tempExist &&
			System.Convert.ToInt32(PartySlotList[tempChangeSlot].HeroListCardThumbnail.IllustIdValue) != tempReadyHeroId)
		{
			//옮겨진 슬롯에 이미 있다면. 기존에 넣으려 했던슬롯으로 옮겨지 영웅 이미로 설정한다.
			Party[System.Convert.ToInt32(PartySlotList[tempChangeSlot].HeroListCardThumbnail.IllustIdValue)] = tempExistSlot;
			
			//옮기려 했던 슬롯에 원래있던 영웅 정보를 옮겨준다.
			PartySlotList[tempExistSlot].SetThumnail(PartySlotList[tempChangeSlot]);
		}
		//선택한 슬롯 번호에 카드 이미지 정보변경
		PartySlotList[tempChangeSlot].SetThumnail(_readyHeroListCardThumbnail);
		//DB에 변경된 슬롯번호 저장.
		Party[System.Convert.ToInt32(_readyHeroListCardThumbnail.IllustIdValue)] = tempChangeSlot;
		
		// Clear the staged card so a repeated drag end cannot apply it twice.
		_readyHeroListCardThumbnail = null;
		
		
	}
	
	public void SetInactiveThumbnail(int pos)
	{
		PartySlotList[pos].GetComponent<HeroListPartySlot>().HideThumnail();
	}
}
