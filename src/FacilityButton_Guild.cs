/*
 * Guild facility button: plays the click sound and broadcasts a request for guild facility data to
 * the whole UI root.
 */
using UnityEngine;

public class FacilityButton_Guild : MonoBehaviour {

	public void Touched_FacilityButton () {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildFacilityData.ToString());
	}//Touched_FacilityButton
}//class FacilityButton
