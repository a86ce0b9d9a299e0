/*
 * Acts as one drop target and one display in the defence party. A card dropped here is looked up
 * in the dragged card's data list and passed to the owning DefenceMonsterParty along with this
 * slot's index. The SetThumnail overloads fill this slot's thumbnail either from message data or
 * from another slot.
 */
using System;
using UnityEngine;

public class DefenceMonsterPartySlot : MonoBehaviour
{
	public int SlotIndex
	{
		get;
		set;
	}

	public DefenceMonsterParty MonsterParty;

	public MonsterThumbnail MonsterThumbnail;

	private void OnDrop(GameObject droppedObj)
	{
		// Uses the card's own paging rule: page modifier times ten plus the number in the object's
		// name. A card named "3" on page 2 therefore reads entry 23.
		GuildDefenceMonster data = droppedObj.GetComponent<GuildMonsterCard>().Data[droppedObj.GetComponent<GuildMonsterCard>().currentIndexModifier * 10 + Convert.ToInt32(droppedObj.name)];
		if (data != null)
		{
			MonsterThumbnail monsterThumbnail = new MonsterThumbnail(data.illustId, data.uniqueId, data.grade, data.attribute, data.ownerId, data.size);
			this.MonsterParty.ReadyCard(this.SlotIndex, monsterThumbnail);
		}
	}

	public void HideThumnail()
	{
		this.MonsterThumbnail.gameObject.SetActive(false);
	}

	public void SetThumnail(MonsterThumbnailData monsterThumbnail)
	{
		// A null unique id marks an empty slot, and an empty slot hides its thumbnail.
		if (monsterThumbnail.UniqueIdValue != null)
		{
			this.MonsterThumbnail.gameObject.SetActive(true);
			this.MonsterThumbnail.Set(monsterThumbnail.IllustIdValue, monsterThumbnail.UniqueIdValue, monsterThumbnail.CardClassValue, monsterThumbnail.AttributeValue, monsterThumbnail.OwnerIdValue, monsterThumbnail.SizeValue);
		}
		else
		{
			this.MonsterThumbnail.gameObject.SetActive(false);
		}
	}

	public void SetThumnail(DefenceMonsterPartySlot monsterPartySlot)
	{
		this.MonsterThumbnail.gameObject.SetActive(true);
		this.MonsterThumbnail.Set(monsterPartySlot.MonsterThumbnail.IllustIdValue, monsterPartySlot.MonsterThumbnail.UniqueIdValue, monsterPartySlot.MonsterThumbnail.CardClassValue, monsterPartySlot.MonsterThumbnail.AttributeValue, monsterPartySlot.MonsterThumbnail.OwnerIdValue, monsterPartySlot.MonsterThumbnail.SizeValue);
	}

	public bool IsActiveThumnail()
	{
		// activeSelf reports this object's own flag, even when a parent is inactive.
		return this.MonsterThumbnail.gameObject.activeSelf;
	}
}
