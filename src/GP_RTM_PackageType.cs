/*
 * Uses the same 0 and 1 reliable and unreliable split as the message type enum, with upper-case
 * names.
 */
using UnityEngine;

public enum GP_RTM_PackageType {
	RELIABLE   = 0,
	UNRELIABLE = 1
};
