/*
 * Item sort keys: stone, attribute and tomes, with stone as the zero value.
 */
using UnityEngine.UI;

namespace UI
{
	public enum itemSortType
	{
		stone,
		attribute,
		tomes,
	}
}
