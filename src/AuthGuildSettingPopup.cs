/*
 * Controls the setting popup's four edit buttons. Each authority application first enables all
 * four, then hides all of them for normal members, so masters and managers keep them.
 */
using UnityEngine;

public class AuthGuildSettingPopup : AuthorityBase {
	
	public GameObject SetStanceButton;
	public GameObject SetDescriptionButton;
	public GameObject SetMemoButton;
	public GameObject SetBattleDaysButton;
	
	public override void ApplyAuthority () {
		ResetButton ();
		
		switch (UserAuthority) {
		case GuildAuthority.Type_UserGuildAuthority.Master:
			
			break;
			
		case GuildAuthority.Type_UserGuildAuthority.Manager:
			break;
			
		case GuildAuthority.Type_UserGuildAuthority.NormalUser:
			SetStanceButton.SetActive(false);
			SetDescriptionButton.SetActive(false);
			SetMemoButton.SetActive(false);
			SetBattleDaysButton.SetActive(false);
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// Runs first in ApplyAuthority, so a rank change back to Master or Manager brings the buttons
	/// back.
	/// </summary>
	void ResetButton () {
		SetStanceButton.SetActive(true);
		SetDescriptionButton.SetActive(true);
		SetMemoButton.SetActive(true);
		SetBattleDaysButton.SetActive(true);
	}
}
