/*
 * Members button: plays the click sound and broadcasts a request for guild member data to the
 * whole UI root.
 */
using UnityEngine;

public class MembersButton_Guild : MonoBehaviour {

	public float GrayValue;

	public void Touched_MembersButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMemberData.ToString());
	}//Touched_MembersButton

}//class Members
