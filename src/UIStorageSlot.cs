using UnityEngine;

/// <summary>
/// Slot that will be assigned to the specified storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Get the item the slot is linked to.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// slot is an index into storage, and with no storage the slot reads as empty.
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Try to retrieve an item from the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the offered item is returned unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
