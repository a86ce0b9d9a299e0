/*
 * Data shapes for the rune list and rune upgrade screens: list entries, upgrade view data with a
 * table of power steps, and an upgrade request made of a rune id plus a material count.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class Rune_RuneListScene
{
    public string runeUniqueId;
    /// <summary>
    /// Null means the rune has no lock state, and RunePrefab only sends a lock toggle request when
    /// it has a value.
    /// </summary>
    public bool? isLockedRune;
    public bool upgradePossibility;
	public bool sellPossibility;

    public string runeIllustId;
    public string runeName;
    public string runeDetail;

    public string EquippedCardIllust;
    public Type_Attribute EquippedCardAttribute;
    public float RunePower;
    public Type_RuneClass Class;
}

public class RuneUpgradeData
{
    public string runeUniqueId;
    public string runeName;
    public string runeIllustId;
    public string needItemIllustId;
    public string needItemName;
    public int currentItemCount;
    public List<RuneUpgradeTable> runeUpgradeTable;
    public Type_RuneClass stoneType;
}

public class RuneUpgradeTable
{
    public float runePower;
    public string runePowerText;
}

public class RuneUpgradeRequestData
{
    public string runeUniqueId;
    public int materialItemCount;
}
