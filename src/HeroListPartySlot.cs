/*
 * One party slot: it accepts a dropped hero card, shows a thumbnail and records in _inMember
 * whether it holds a member. OnDrop reads the dropped HeroCard's current entry and passes a value
 * carrier to HeroListParty.ChangeCard, which reports the change and then calls SetThumnail on this
 * slot.
 */
using UnityEngine;

public class HeroListPartySlot : MonoBehaviour {
	
	public HeroListParty HeroListParty;
	
	public HeroListCardThumbnail HeroListCardThumbnail;
	
	public int SlotIndex
	{
		get;
		set;
	}
	
	public PartyMember_ForPartyManager currentMemberData;
	
	public bool _inMember = false;
	
	public int? _charactersMP = 0;
	
	void OnDrop(GameObject droppedObj)
	{
		if (droppedObj == null)
			return;
		
		// The member is the entry at currentIndex in the dropped card's data list.
		currentMemberData = droppedObj.GetComponent<HeroCard>().Data.CardData[droppedObj.GetComponent<HeroCard>().currentIndex];
		
		if(currentMemberData!=null)
		{	
			HeroListCardThumbnail temp = new HeroListCardThumbnail(currentMemberData.IllustId, currentMemberData.Grade, currentMemberData.Attribute, currentMemberData.Job, currentMemberData.uniqueId, currentMemberData.BonusMP);
			
			HeroListParty.ChangeCard(SlotIndex, temp);
			
		}
		
	}
	
	public void HideThumnail()
	{
		_inMember = false;
		HeroListCardThumbnail.GetComponent<HeroListCardThumbnail>().CloseTween();
	}
	
	public void SetThumnail(HeroListCardThumbnail heroListCardThumbnail)
	{
		if(!heroListCardThumbnail.IllustIdValue.Equals("0"))
		{
			_inMember = true;
			// Deactivating first makes the following SetActive(true) run OnEnable again, so the
			// fade-in replays even when the slot already showed a hero.
			if(HeroListCardThumbnail.gameObject.activeInHierarchy == true){
				HeroListCardThumbnail.gameObject.SetActive(false);
			}
			
			HeroListCardThumbnail.gameObject.SetActive(true);
			HeroListCardThumbnail.Set(heroListCardThumbnail.IllustIdValue, heroListCardThumbnail.CardClassValue, heroListCardThumbnail.AttributeValue, heroListCardThumbnail.JobValue, heroListCardThumbnail.SerialValue, heroListCardThumbnail.MpBonusValue);
		}
	}
	
	
	/// <summary>
	/// Copies what another slot shows, as in a swap. It skips the deactivate step, so a thumbnail
	/// that is already visible does not fade in again.
	/// </summary>
	public void SetThumnail(HeroListPartySlot heroListPartySlot)
	{	
		_inMember = true;
		HeroListCardThumbnail.gameObject.SetActive(true);	
		HeroListCardThumbnail.Set(heroListPartySlot.HeroListCardThumbnail.IllustIdValue, heroListPartySlot.HeroListCardThumbnail.CardClassValue, 
				heroListPartySlot.HeroListCardThumbnail.AttributeValue, heroListPartySlot.HeroListCardThumbnail.JobValue,
				heroListPartySlot.HeroListCardThumbnail.SerialValue, heroListPartySlot.HeroListCardThumbnail.MpBonusValue);
		 
	}
	
	public bool IsActiveThumnail()
	{
		// activeSelf ignores parents, so this reports the thumbnail's own state even on a hidden
		// page.
		return HeroListCardThumbnail.gameObject.activeSelf;
	}
}
