/*
 * Holds the five-slot defence party view. Start numbers each slot by its array position.
 * GuildDefenceMonsterIs fills the slots and the HP and attack totals from a monster list.
 * ReadyCard is called by a slot when a card is dropped on it, and broadcasts that slot and the new
 * thumbnail under the root as ChangeDefenceMonster.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefenceMonsterParty : MonoBehaviour
{
	public DefenceMonsterPartySlot[] PartySlotList;

	private int _readySlot;

	private MonsterThumbnail _readyMonsterCardThumbnail;

	public UILabel TotalHp;

	public UILabel TotalAttack;

	private Dictionary<int, int> Party = new Dictionary<int, int>();

	public void Start()
	{
		for (int i = 0; i < this.PartySlotList.Length; i++)
		{
			this.PartySlotList[i].SlotIndex = i;
		}
	}

	public void ReadyCard(int slot, MonsterThumbnail monsterThumbnail)
	{
		this._readySlot = slot;
		this._readyMonsterCardThumbnail = monsterThumbnail;
		DefenceMonsterThumbnailData defenceMonsterThumbnailData = new DefenceMonsterThumbnailData
		{
			monsterThumbnail = monsterThumbnail,
			slot = this._readySlot
		};
		base.transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeDefenceMonster.ToString(), defenceMonsterThumbnailData);
	}

	public void GuildDefenceMonsterIs(List<GuildDefenceMonster> monsters)
	{
		int num = 0;
		int num2 = 0;
		// Reads exactly the first five entries, so the list needs at least five; a shorter list
		// throws on indexing. The totals are plain sums: HP values 100, 200, 0, 0, 0 give 300.
		for (int i = 0; i < 5; i++)
		{
			MonsterThumbnailData monsterThumbnail = new MonsterThumbnailData(monsters[i].illustId, monsters[i].uniqueId, monsters[i].grade, monsters[i].attribute, monsters[i].ownerId, monsters[i].size);
			num += monsters[i].hp;
			num2 += monsters[i].attack;
			this.PartySlotList[i].SendMessage("SetThumnail", monsterThumbnail);
		}
		this.TotalHp.text = num.ToString();
		this.TotalAttack.text = num2.ToString();
	}
}
