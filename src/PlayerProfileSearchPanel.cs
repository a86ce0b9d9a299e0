/*
 * Search popup: a click broadcasts RequestUserSearch with the typed name, and the answer returns
 * through SetUserSearchResult. A miss shows a not-found message. A hit closes the popup, keeps the
 * profile in _profileData and loads the PlayerProfile scene, whose load callback broadcasts that
 * profile.
 */
using UnityEngine;

public class PlayerProfileSearchPanel : MonoBehaviour 
{
	public UIInput InputText;
	PlayerProfileData _profileData;

	public void OnEnable() {
		InputText.value = string.Empty;
	}

	public void ClickSearch() {
		Singleton<SoundManager>.Instance.PlayUIFX( SoundManager.FX.FX_Button_Button_01 );

		// Empty input is ignored, after the click sound has played.
		if( string.Empty == InputText.value )
			return;

		// if the input is myName...
		if( InputText.value == Singleton<UserManager>.Instance.UserData.Name ) {
			ClickClose();
		}
		else {
			transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.RequestUserSearch.ToString(), InputText.value );
		}
	}

	public void ClickClose() {
		PopupEnableTween popupComponent = GetComponent<PopupEnableTween>();
		if(null != popupComponent) {
			popupComponent.ClosePopup();
		}
		// ClosedProfilePopup is broadcast even when no PopupEnableTween is present.
		transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ClosedProfilePopup.ToString());
	}

	void SetUserSearchResult( PlayerProfileData profileData ) {
		if( profileData.UserId == 0 ) {
			Singleton<PopupManager>.Instance.ShowMessage( "Player not found.", PopupTitle.Inbox, PopupType.OK );
		}
		else {
			ClickClose();

			_profileData = profileData;
			Singleton<SceneManager>.Instance.LoadScene("PlayerProfile", LoadedPlayerProfile, false);
		}
	}

	void LoadedPlayerProfile() {
		transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetPlayerProfileInfo.ToString(), _profileData );
	}

	void CloseProfilePopup() {
		ClickClose();
	}
}
