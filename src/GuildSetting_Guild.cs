/*
 * Guild setting button: plays the click sound and broadcasts a request for guild setting data to
 * the UI root.
 */
using UnityEngine;

public class GuildSetting_Guild : MonoBehaviour {

	public void Touched_GuildSetting() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildSettingData.ToString());
	}//Touched_GuildSetting

}//class GuildSetting
