// Stand-in for NGUI's inventory example (UIItemStorage): a bag of maxItemCount numbered slots.
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;

	InvGameItem[] mItems = new InvGameItem[0];

	InvGameItem[] items
	{
		get
		{
			if (mItems.Length != maxItemCount)
			{
				System.Array.Resize(ref mItems, maxItemCount);
			}
			return mItems;
		}
	}

	public InvGameItem GetItem(int slot)
	{
		return slot >= 0 && slot < items.Length ? items[slot] : null;
	}

	// Puts the item in the slot and returns what was there; past the last slot the item is handed back.
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= items.Length)
		{
			return item;
		}
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}
