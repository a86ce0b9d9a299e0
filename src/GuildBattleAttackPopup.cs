/*
 * Confirmation popup for attacking an enemy guild. It shows the GP cost of an attack and, on
 * confirm, broadcasts an attack request carrying the stored guild id before closing.
 */
using UnityEngine;

public class GuildBattleAttackPopup : MonoBehaviour {

	private string _selectedEnemyGuildsUniqueId;
	public UILabel attackConsumePoint;

	public int attackConsumeGp;

	public string _SelectedEnemyGuildsUniqueId {
		set { _selectedEnemyGuildsUniqueId = value; }
	}

	//--------------------------------------------

	private void Start() {
		// Reads the cost from a GuildMainBattlePage two parents up, so the popup must sit at that
		// depth under the battle page.
		attackConsumeGp = transform.parent.transform.parent.GetComponent<GuildMainBattlePage>().AttackConsumePoint;

		attackConsumePoint.text = "-" + attackConsumeGp.ToString() + "GP";
	}

	public void Touched_attack() {

		Debug.Log("'" + _selectedEnemyGuildsUniqueId + "' guild attack!");
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildAttack.ToString(),
			_selectedEnemyGuildsUniqueId);
		SendMessage("ClosePopup");
	}

	public void Touched_xButton() {
		SendMessage("ClosePopup");
	}
}
