/*
 * Shows the guild's defence monsters in two columns: shared monsters go to the two left cards and
 * defence monsters fill the right cards in list order. Receiving shared data also gives both edit
 * buttons their normal texture and turns their colliders on. Editing and escaping hand off to
 * other panels through messages broadcast from the root.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildDefenceMonsterPanel : MonoBehaviour {
	private List<GuildDefenceMonster> sharedMonsters;
	private List<GuildDefenceMonster> defenceMonsters;

	public GameObject[] leftMonsters;
	public GameObject[] rightMonsters;

	public GameObject ChangeButtonUp;
	public GameObject ChangeButtonDown;

	public Texture EditButtonNormal;
	public Texture EditButtonGrayscale;

	public GameObject guildMainPanel;

	void EscapeScene() {
		transform.root.BroadcastMessage("RequestGuildMainData");
	}

	void SharedMonsterDataIs(List<GuildDefenceMonster> data) {
		sharedMonsters = data;

		// illustId is converted to an int and a slot is filled only when it is above 0; data must
		// hold at least two entries.
		if (System.Convert.ToInt32(data[0].illustId) > 0) {
			leftMonsters[0].GetComponent<Guild_MyMonsterCard>().sharedMonsterDataIs(data[0]);
		}
		if (System.Convert.ToInt32(data[1].illustId) > 0) {
			leftMonsters[1].GetComponent<Guild_MyMonsterCard>().sharedMonsterDataIs(data[1]);
		}

		ChangeButtonUp.GetComponent<UITexture>().mainTexture = EditButtonNormal;
		ChangeButtonUp.GetComponent<BoxCollider>().enabled = true;
		ChangeButtonDown.GetComponent<UITexture>().mainTexture = EditButtonNormal;
		ChangeButtonDown.GetComponent<BoxCollider>().enabled = true;
	}

	void DefenceMonsterDataIs(List<GuildDefenceMonster> data) {
		defenceMonsters = data;

		// rightMonsters must have at least as many entries as data.
		for (int i = 0; i < data.Count; i++) {
			rightMonsters[i].GetComponent<Guild_DefenceMonsterCard>().defMonsterDataIs(data[i]);
		}
	}

	public void Touched_EditMonster() {
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMonsterData.ToString());
	}
}
