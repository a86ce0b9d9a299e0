/*
 * Authority hook for the guild main screen; applying authority changes nothing here.
 */
using UnityEngine;

public class AuthGuildMain : AuthorityBase {
	
	public override void ApplyAuthority()
    {
	}

}
