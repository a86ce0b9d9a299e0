using UnityEngine;

/// <summary>
/// Match turn status codes
/// </summary>
public enum GP_TBM_MatchTurnStatus {
	/// <summary>
	/// Zero means invited, so an unset value reads as an invitation.
	/// </summary>
	MATCH_TURN_STATUS_INVITED     = 0,
	MATCH_TURN_STATUS_MY_TURN     = 1,
	MATCH_TURN_STATUS_THEIR_TURN  = 2,
	MATCH_TURN_STATUS_COMPLETE    = 3
}
