/*
 * Edits the guild description or memo in one popup. DescriptionPopupOn or MemoPopupOn sets the
 * title, a 100-character input limit, the text and popupType. OnEnable asks the root for
 * authority, and SetAuthority enables the text box and OK button for Master and Manager and
 * disables them for NormalUser. Confirm broadcasts the change message matching popupType, then
 * requests fresh setting data.
 */
using UnityEngine;

public class GuildSettingTextPopup : MonoBehaviour {
	public UITexture title;
	public UILabel sub;
	public UILabel userMessage;
	public UIInput messageInput;
	private PopupType popupType;

	public Texture description;
	public Texture memo;

	GuildAuthority.Type_UserGuildAuthority auth;

	public BoxCollider textBoxCollider;
	
	public GameObject OkButton;
	public Texture blueButtonTexture;
	public Texture grayButtonTexture;
	
	public enum PopupType {
		Description,
		Memo
	}

	
	void DescriptionPopupOn(string text) {
		title.mainTexture = description;
		title.MakePixelPerfect();
		sub.text = "(Maximum 100 characters)";
		popupType = PopupType.Description;
		messageInput.characterLimit = 100;
		userMessage.text = text;
		messageInput.text = text;
	}

	void OnEnable() {
		transform.root.BroadcastMessage("GetAuthority", gameObject);
	}

	void SetAuthority(GuildScene.AuthorityData data) {
		auth = data.authRank;
		// Authority values other than these three leave the controls as they were.
		switch (auth) {
		case GuildAuthority.Type_UserGuildAuthority.Master:
		case GuildAuthority.Type_UserGuildAuthority.Manager:
			textBoxCollider.enabled = true;
			OkButton.GetComponent<UITexture>().mainTexture = blueButtonTexture;
			OkButton.GetComponent<BoxCollider>().enabled = true;
			break;
		case GuildAuthority.Type_UserGuildAuthority.NormalUser:
			textBoxCollider.enabled = false;
			OkButton.GetComponent<UITexture>().mainTexture = grayButtonTexture;
			OkButton.GetComponent<BoxCollider>().enabled = false;
			break;
		}
	}

	void MemoPopupOn(string text) {
		title.mainTexture = memo;
		title.MakePixelPerfect();
		sub.text = "(Maximum 100 characters)";
		popupType = PopupType.Memo;
		messageInput.characterLimit = 100;
		userMessage.text = text;
		messageInput.text = text;
	}

	public void Touched_Cancel() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SendMessage("ClosePopup");
	}

	public void Touched_Confirm() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// Normal users can only close the popup; nothing is sent.
		if (auth == GuildAuthority.Type_UserGuildAuthority.NormalUser) {
			SendMessage("ClosePopup");
			return;
		}

		switch (popupType) {
		case PopupType.Description:
			// The length is checked on the label text while the value sent comes from the UIInput
			// on that label; a value of 100 characters or more is cut to its first 100.
			if (userMessage.text.Length < 100)
				transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildDescription.ToString(), userMessage.GetComponent<UIInput>().value);
			else {
				transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildDescription.ToString(), userMessage.GetComponent<UIInput>().value.Substring(0, 100));
			}
			break;
			
		case PopupType.Memo:
			// The memo is cut to its first 1000 characters, though the input limit set in
			// MemoPopupOn is 100.
			if (userMessage.text.Length < 1000)
				transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildMemo.ToString(), userMessage.GetComponent<UIInput>().value);
			else {
				transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildMemo.ToString(), userMessage.GetComponent<UIInput>().value.Substring(0, 1000));
			}
			break;
		}

		// Requested after the change message so the settings panel can redraw with the new text.
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildSettingData.ToString());
	}
}
