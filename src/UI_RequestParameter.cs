/*
 * Scout request kinds: a currency (diamond, rare or gold) paired with one or ten pulls.
 */
using UnityEngine;

public class UI_RequestParameter {
	public enum TryRoulette
	{
		Diamond_01,
		Diamond_10,
		Rare_01,
		Rare_10,
		Gold_01,
		Gold_10
	}
}
