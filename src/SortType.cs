/*
 * Sort keys with implicit values: Class is 0, Attack is 1, Hp is 2 and Attribute is 3.
 */
using UnityEngine;

public enum SortType
{
	Class,
	Attack,
	Hp,
	Attribute,
}
