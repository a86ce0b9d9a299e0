using UnityEngine;

/// <summary>
/// Listens for click events from the 3D or 2D colliders, and grabs a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick()
	{
		// With no equipment assigned, clicks do nothing.
		if (equipment == null) return;

		// Grab the list of all possible items
		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		int maxQuality = 12;

		// Pick a random item ID
		int itemID = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[itemID];

		InvGameItem item = new InvGameItem(itemID, baseItem);
		// Integer Random.Range excludes 12, so quality is 0 to 11.
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		equipment.Equip(item);
	}
}
