/*
 * Popup offering pray and support actions. It shows each action's GP cost, read from the battle
 * page, and on a touch it broadcasts that request and closes.
 */
using UnityEngine;

public class GuildBattleUtilityPopup : MonoBehaviour {

	public UILabel prayConsumePoint;
	public UILabel supportConsumePoint;

	public int prayPoint;
	public int supportPoint;

	private void Start() {
		// Both costs come from a GuildMainBattlePage two parents up, so the popup must sit at that
		// depth.
		prayPoint = transform.parent.transform.parent.GetComponent<GuildMainBattlePage>().PrayConsumePoint;
		supportPoint = transform.parent.transform.parent.GetComponent<GuildMainBattlePage>().SupportConsumePoint;


		prayConsumePoint.text = "-" + prayPoint.ToString() + "GP";
		supportConsumePoint.text = "-" + supportPoint.ToString() + "GP";
	}

	public void Touched_Pray() {
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestPray.ToString());
		SendMessage("ClosePopup");
	}

	public void Touched_Support() {
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestSupport.ToString());
		SendMessage("ClosePopup");
	}

	public void Touched_xButton() {
		SendMessage("ClosePopup");
	}
}//Class
