/*
 * Popup titles start at 1 with None, so the value 0 names no member.
 */
using UnityEngine;

public enum PopupTitle
{
	None = 1,
	Inbox,
	News,
	AddFriend,
}
