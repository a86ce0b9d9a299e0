/*
 * Room fill levels with implicit values: Full is 0, Red is 1, Yellow is 2 and Green is 3.
 */
using UnityEngine;

public enum RoomVacancyStat
{
	Full,
	Red,
	Yellow,
	Green,
}
