/*
 * Holds what an upgrade screen needs for one card: display ids, name, the player's gold, the
 * card's current and max level, and a table of status rows.
 */
using System.Collections.Generic;

public class UpgradeData
{
	public string spinePrefabId;

    public string CardUniqueId;
	
    public string illustId;

	public string name;

	public long CurrentGold;
	public int CurrentCharacterLevel;

	public int MaxLevel;

	public List<StatusTable> UpgradeTable;
}
