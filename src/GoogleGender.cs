/*
 * Three values with implicit codes: Unknown is 0, Male is 1 and Female is 2.
 */
using UnityEngine;

public enum GoogleGender
{
		Unknown,
		Male,
		Female
}
