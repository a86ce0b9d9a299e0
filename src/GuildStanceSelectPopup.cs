/*
 * Matches the pressed button's name to the Casual or Battle policy; a match broadcasts
 * ChangeGuildStance with that value and shows the name, and the popup closes either way.
 */
using UnityEngine;

public class GuildStanceSelectPopup : MonoBehaviour {
	public UILabel stanceText;

	public void Touched_Xbutton() {
		SendMessage("ClosePopup");
	}

	public void Touched_stanceButton(GameObject obj) {
		if (obj.name == Type_GuildPolicy.Casual.ToString()) {
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildStance.ToString(), Type_GuildPolicy.Casual);
			stanceText.text = obj.name;
		} else  if (obj.name == Type_GuildPolicy.Battle.ToString()) {
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildStance.ToString(), Type_GuildPolicy.Battle);
			stanceText.text = obj.name;
		}
		SendMessage("ClosePopup");
	}
}
