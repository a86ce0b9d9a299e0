/*
 * Popup styles numbered from 1: OK is 1, YesOrNo is 2 and Toast is 3.
 */
using UnityEngine;

public enum PopupType
{
	OK = 1,
	YesOrNo,
	Toast,
}
