/*
 * Two quest sort orders with fixed codes; recently-updated-first is 0 and is marked as the
 * default.
 */
using UnityEngine;

public enum GP_QuestSortOrder
{
		SORT_ORDER_RECENTLY_UPDATED_FIRST = 0, // Default
		SORT_ORDER_ENDING_SOON_FIRST = 1
};
