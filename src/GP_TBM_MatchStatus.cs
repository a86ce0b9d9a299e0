using UnityEngine;

/// <summary>
/// Values 0 to 4 are explicit; an unset value reads as still auto-matching.
/// </summary>
public enum GP_TBM_MatchStatus
{
		MATCH_STATUS_AUTO_MATCHING = 0, // Still waiting for auto-matching to complete
		MATCH_STATUS_ACTIVE  = 1, // Match is active or your turn
		MATCH_STATUS_COMPLETE  = 2, // Match completed
		MATCH_STATUS_EXPIRED  = 3, // Match expired due to inactivity
		MATCH_STATUS_CANCELED  = 4 // Match was canceled by a player (is shown for other players)
}
