/*
 * Confirms leaving the guild: the confirm button broadcasts a leave request, and SuccessLeaveGuild
 * shows the result popup, reloads the Guild scene once it is answered whatever the answer, and
 * hides itself.
 */
using UnityEngine;

public class GuildLeaveExecutePopup : MonoBehaviour {
	public void Touched_leaveConfirm() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestLeaveGuild.ToString());
	}

	void SuccessLeaveGuild() {
		Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_Leave_Result,
			(bool yes) => Singleton<SceneManager>.Instance.LoadScene("Guild", null, true));
		gameObject.SetActive(false);
	}

	public void Touched_cancel_leavePopup() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SendMessage("ClosePopup");
	}
}
