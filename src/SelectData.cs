/*
 * Plain container that carries a stage's difficulty, party and reward data.
 */
using UnityEngine;

public class SelectData {
	public Type_Dungeon	DungeonType;
	public DifficultData	Ddata;
	public PartyPage		Ppage;
	public RewardPage		Rpage;
}
