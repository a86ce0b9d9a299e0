/*
 * Monster setting button: plays the click sound and broadcasts a request for defence monster page
 * data to the UI root.
 */
using UnityEngine;

public class MonsterSettingButton_Guild : MonoBehaviour {

	public void Touched_MonsterSettingButton () {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDefenceMonsterPageData.ToString());
	}//Touched_MonsterSettingButton
}//class
