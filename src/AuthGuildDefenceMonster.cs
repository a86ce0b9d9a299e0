/*
 * Shows the monster-party edit button to masters and managers and hides it from normal members
 * whenever authority is applied.
 */
using UnityEngine;

public class AuthGuildDefenceMonster : AuthorityBase {

	//編集ボタン
	public GameObject editMonsterPartyButton;
	
	public override void ApplyAuthority () {
		// Re-enabling first keeps an earlier hide from carrying over.
		ResetButton ();
		
		switch (UserAuthority) {
		case GuildAuthority.Type_UserGuildAuthority.Master:
			break;
			
		case GuildAuthority.Type_UserGuildAuthority.Manager:
			break;
			
		case GuildAuthority.Type_UserGuildAuthority.NormalUser:
			editMonsterPartyButton.SetActive(false);
			break;
			
		default:
			break;
		}
	}
	
	void ResetButton () {
		editMonsterPartyButton.SetActive(true);
	}
}
