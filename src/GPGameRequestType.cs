/*
 * Game request kinds, with gift as 1 and wish as 2; no member is zero.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
