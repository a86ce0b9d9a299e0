/*
 * Keeps exactly one rune socket selected, starting with the first, by clearing all slots and then
 * selecting the one whose object name gives its index.
 */
using UnityEngine;
using System;

public class RuneSockets : MonoBehaviour
{
	public RuneSlot[] slots;

	void Start()
	{
		ResetSelectedSlot(null);

		if (slots != null && slots.Length > 0)
		{
			slots[0].Selected = true;
		}
	}

	public void ResetSelectedSlot(GameObject obj)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].Selected = false;
		}

		if (obj != null)
		{
			// Convert.ToInt32 throws if the name is not a number, and the number must be a valid
			// index into slots.
			slots[Convert.ToInt32(obj.name)].Selected = true;
		}
	}
}
