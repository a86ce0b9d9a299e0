/*
 * Log levels from VERBOSE at 0 up to ERROR at 3.
 */
using UnityEngine;

public enum GPLogLevel {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
