/*
 * Defines three guild ranks, Master, Manager and NormalUser, and holds the current user's rank.
 */
using UnityEngine;

public class GuildAuthority : MonoBehaviour 
{
	public enum Type_UserGuildAuthority
	{
		Master,
		Manager,
		NormalUser
	}

	Type_UserGuildAuthority currentUsersAuthority = Type_UserGuildAuthority.NormalUser;
	
	public Type_UserGuildAuthority CurrentUsersAuthority
	{
		get;
		set;
	}
}
