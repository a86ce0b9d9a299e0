/*
 * Rune display data paired with the list item object spawned for it.
 */
using UnityEngine;

namespace UI
{
	public class RuneObjectData : Rune_Detailpage
	{
		/// <summary>
		/// Set by RuneListManagement.runeGenerator and destroyed by its garbageRuneDestroyer.
		/// </summary>
		public GameObject RuneObject;
	}
}
