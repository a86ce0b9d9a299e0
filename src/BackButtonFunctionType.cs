/*
 * Back button behaviours: OnOffPopup as 0 or ProvinceMap as 1.
 */
using UnityEngine;

public enum BackButtonFunctionType
{
	OnOffPopup = 0,
	ProvinceMap = 1
}
