/*
 * Outcomes a dialog can report, from yes and no to rated, remind, declined and closed.
 */
using UnityEngine;

public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
} 
