// Stand-in for NGUI's inventory example (UIItemSlot): a slot showing an item; clicking it swaps the
// item in the slot with the one in hand.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		if (mDraggedItem != null || observedItem != null)
		{
			mDraggedItem = Replace(mDraggedItem);
		}
	}
}
