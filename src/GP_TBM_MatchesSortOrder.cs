/*
 * Two match sort orders with fixed codes; most-recent-first is 0 and is marked as the default.
 */
using UnityEngine;

public enum GP_TBM_MatchesSortOrder
{
		SORT_ORDER_MOST_RECENT_FIRST = 0, // Default
		SORT_ORDER_SOCIAL_AGGREGATION = 1
};
