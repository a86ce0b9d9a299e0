/*
 * Card class tiers numbered 1 to 5, Common through Mythic, so 0 names no member.
 */
using UnityEngine;

public enum Type_CardClass
{
    Common = 1,
    Special,
    Rare,
    Epic,
    Mythic
}
