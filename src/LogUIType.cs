/*
 * Log screen categories with implicit values, from GuildLog at 0 to Log at 5.
 */
using UnityEngine;

public enum LogUIType
{
	GuildLog,
	GuildSupport,
	GuildBattle,
	ChatLog,
	Support,
	Log,
}
