/*
 * Holds two constants as enum members, Max at 5 and ListMax at 7, rather than a list of kinds.
 */
using UnityEngine;

public enum Type_CardGroup
{
    Max = 5,
    ListMax = 7,
}
