using UnityEngine;

/// <summary>
/// Script is attached to the gaming character to equip her with randomly selected items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// We need an InvEquipment class for this to work
			InvEquipment eq = GetComponent<InvEquipment>();
			// The component is added if missing, so Equip always has a target.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int maxQuality = 12;

			for(int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					// Integer Random.Range excludes its max, so quality is drawn from 0 to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					// Unresolved IDs are logged and skipped, and the other items are still
					// equipped.
					Debug.LogWarning("Can't resolve the item ID of " + itemID);
				}
			}
		}

		// No reason to keep this script active anymore
		Destroy(this);
	}
}
