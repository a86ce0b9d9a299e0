// Stand-in for NGUI's inventory example (InvDatabase): a list of base items; every enabled database
// is in list, and FindByID looks an item up by database ID (high 16 bits) and item ID (low 16 bits).
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mEnabled = new List<InvDatabase>();

	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get { return mEnabled.ToArray(); }
	}

	void OnEnable()
	{
		mEnabled.Add(this);
	}

	void OnDisable()
	{
		mEnabled.Remove(this);
	}

	public static InvBaseItem FindByID(int id32)
	{
		foreach (InvDatabase db in mEnabled)
		{
			if (db.databaseID == id32 >> 16)
			{
				return db.items.Find(item => item.id16 == (id32 & 0xFFFF));
			}
		}
		return null;
	}
}
