/*
 * Holds the player values that LobbyManagement.setInformation and setIllust show in the lobby:
 * currencies, level and experience, point gauges, guild, name and illustration ID.
 */
using UnityEngine;

public class LobbyData {
	public long Gold;
	public int Diamond;
	public int Level;
	public int Exp;
	public int MaxExp;
	public float ExpRate;
	public int BattlePoint;
	public int MaxBattlePoint;
	public int GuildPoint;
	public int MaxGuildPoint;
	public string GuildName;
	public string Name;
	public int illustID;
}
