// Stand-in for NGUI's inventory example (InvEquipment): the items a character wears, one per slot.
// Showing them on the character's attachment points is left out: InvAttachmentPoint is a game
// script, out of this library's sight.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	readonly InvGameItem[] mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse - 1];

	// Wears the item in its base item's slot; returns what was there, or the item itself if it has
	// no slot.
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null)
		{
			return item;
		}
		return Replace(item.baseItem.slot, item);
	}

	// Puts the item (or nothing) in the slot and returns what was there; an item made for another
	// slot is handed back untouched.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem != null && item.baseItem.slot != slot))
		{
			return item;
		}
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return slot == InvBaseItem.Slot.None ? null : mItems[(int)slot - 1];
	}
}
