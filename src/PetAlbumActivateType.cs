/*
 * Album states run from 0 to 2, with All set apart at 9999.
 */
using UnityEngine;

public enum PetAlbumActivateType
{
	CantFind = 0,
	Find = 1,
	Have = 2,
	All = 9999,
}
