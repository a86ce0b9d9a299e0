/*
 * Filter modes and sort keys for the UI; each enum starts with Default, its zero value.
 */
using System;
using UnityEngine.UI;

namespace UI
{
	public enum EnabledFilter
	{
		Default,
		LevelUp,
		Sell,
		Evolve,
	}

	public enum EnabledSortType
	{
		Default,
		Grade,
		Attribute,
		Level,
		Attack,
		HP,
		BonusMP,
		Job,
		name,
		nameDsc,
		powerAsc,
		powerDsc,
		size,
	}
}
